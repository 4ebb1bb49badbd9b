using System;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class VoxelTests : Play
    {
        /// <summary>Into a room of our own (the player is its master) and scene 1, as GameInfo does on joining.</summary>
        void EnterMatch()
        {
            PhotonNetwork.ConnectUsingSettings("1");
            Wait(0.1f);
            PhotonNetwork.CreateRoom("voxel", new RoomOptions(), TypedLobby.Default);
            Wait(1);
        }

        [Fact]
        public void TheMatchWorldIsGenerated()
        {
            EnterMatch();
            Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            Assert.NotNull(Engine.Instance);
            Host.Out.WriteLine("x");
        }
    }
}
