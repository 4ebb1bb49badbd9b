using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The match chat: the typed line goes to every player through PhotonServer, and the lines that
/// arrive are shown, the newest last.
/// </summary>
public class Chat : MonoBehaviour
{
	public static Chat Instance { get; private set; }

	public InputField ChatMessage;
	public Text ChatText;
	public int MaxLines = 6;

	private List<string> Lines = new List<string>();

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// Typing opens when the round starts (GameUI.ActivateAllObjectsStartRound).
		ChatMessage.interactable = false;
	}

	/// <summary>The send button.</summary>
	public void SendChat()
	{
		if (!ChatMessage.interactable || ChatMessage.text.Trim() == string.Empty)
			return;
		PhotonServer.Instance.SendChatMessage(ChatMessage.text);
		ChatMessage.text = string.Empty;
	}

	public void PrintChatMessage(string PlayerName, string CommandID, string Message)
	{
		Lines.Add(PlayerName + ": " + Message);
		if (Lines.Count > MaxLines)
			Lines.RemoveAt(0);
		ChatText.text = string.Join("\n", Lines.ToArray());
	}
}
