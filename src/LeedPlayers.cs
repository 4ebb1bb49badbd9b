/*
 * Holds one player's leaderboard entry and ranks entries by score, highest first, when a
 * collection of them is sorted.
 */
using System;
using UnityEngine;

[Serializable]
public class LeedPlayers : IComparable<LeedPlayers>
{
    public string NamePlayer;
    /// <summary>
    /// The player reference is left out of serialization, unlike the other public fields.
    /// </summary>
    [NonSerialized]
    public PhotonPlayer PhotonID;
    public string IDPlayer;
    public string ID;
    public int ScoreNum;
    public int NumDeath;
    public int NumKilled;
    public bool isDead = false;
    public bool AllowEdit = false;
    public LeedPlayers(PhotonPlayer player, string IDPlayer1, string ID1, string NamePlayer1, int ScoreNum1, int NumDeath1, int NumKillled1, bool AllowEditPl)
    {
       
        PhotonID = player;
        NamePlayer = NamePlayer1;
        IDPlayer = IDPlayer1;
        ID = ID1;
        ScoreNum = ScoreNum1;
        NumDeath = NumDeath1;
        NumKilled = NumKillled1;
        AllowEdit = AllowEditPl;
    }
    public int CompareTo(LeedPlayers other)
    {
        if (other == null)
        {
            return 1;
        }

        // Subtracting in reverse gives descending order: with this score 10 and the other 4, the
        // result is 4 - 10 = -6, so this entry sorts first.
        return other.ScoreNum - ScoreNum;
    }
}
