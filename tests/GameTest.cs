using System;
using System.IO;
using EvnoTra.Player;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvnoTra.Tests
{
    /// <summary>
    /// Boots the game as the player does, with a fixed seed and a save folder of its own; a test
    /// fails when a script threw while it ran.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "evnotra-tests", Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Directory.CreateDirectory(SaveFolder);
            Application.persistentDataPath = SaveFolder;
            Start();
        }

        /// <summary>Starts the game as a new process would: statics as at launch, the boot scene, one frame.</summary>
        protected void Start()
        {
            Engine.Reset();
            UnityEngine.Random.InitState(1);
            GameManager.CurrentBuyMultiplier = 1;
            GameManager.CurrentlyChosenWork = 0;
            GameManager.MusicOff = false;
            RewardBasedVideoAd.NoFill = false;
            Program.Boot();
        }

        /// <summary>Quits (which saves), moves the save back by the given seconds, and starts again.</summary>
        protected void Restart(long secondsAway = 0)
        {
            Application.Quit();
            string path = Path.Combine(SaveFolder, "PlayerData.json");
            PlayerData data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(path));
            data.LastSaveTime -= secondsAway;
            File.WriteAllText(path, JsonUtility.ToJson(data));
            Start();
        }

        protected static void Call(string obj, string method, object argument = null)
        {
            Program.Find(obj).SendMessage(method, argument);
        }

        protected static T Find<T>(string obj)
        {
            return Program.Find(obj).GetComponent<T>();
        }

        protected static string Show(string obj)
        {
            StringWriter output = new StringWriter();
            Program.Execute("show " + obj, output);
            return output.ToString();
        }

        protected static void Wait(float seconds)
        {
            Engine.Wait(seconds);
        }

        protected static T Asset<T>(string name) where T : UnityEngine.Object
        {
            return (T)Engine.FindAsset(name, typeof(T));
        }

        public void Dispose()
        {
            Exception[] errors = Engine.Errors.ToArray();
            Engine.Reset();
            Directory.Delete(SaveFolder, true);
            Assert.Empty(errors);
        }
    }
}
