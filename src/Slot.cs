using UnityEngine;

/// <summary>An inventory slot; the item in it is its child that carries an Item.</summary>
public class Slot : MonoBehaviour
{
	public GameObject item
	{
		get
		{
			foreach (Transform child in transform)
			{
				if (child.GetComponent<Item>())
					return child.gameObject;
			}
			return null;
		}
	}
}
