using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using Zalmera.Example;

namespace Zalmera.Tests
{
    /// <summary>
    /// A fresh game for each test: the host's world, a save folder of its own, and the log (sounds
    /// played) kept in a list.
    /// </summary>
    public class Game : IDisposable
    {
        public readonly List<string> log = new List<string>();
        public readonly World world;
        readonly string saveDir = Path.Combine(Path.GetTempPath(), "zalmera-test-" + Guid.NewGuid().ToString("N"));

        public Game()
        {
            Application.persistentDataPath = saveDir;
            Debug.output = log.Add;
            UnityEngine.Random.InitState(1);
            world = World.Create();
            Player.Step();
            log.Clear();
        }

        /// <summary>Play pressed on the title: the inside room at its start.</summary>
        public static Game Inside()
        {
            Game g = new Game();
            Player.Tap(-20, -1);
            g.Sounds();
            return g;
        }

        /// <summary>The inside room scrolled by dragging the ground, to the bedroom or the kitchen side.</summary>
        public static Game Inside(float dragFromX, float dragToX, float glide)
        {
            Game g = Inside();
            Player.Drag(dragFromX, 1, dragToX, 1);
            Player.Wait(glide);
            g.Sounds();
            return g;
        }

        public static Game Bedroom() { return Inside(76, 92, 2); }

        public static Game Bathroom()
        {
            Game g = Inside();
            Player.Tap(77, 4);
            g.Sounds();
            return g;
        }

        /// <summary>A room entered through ScreenManager, with the camera put at x.</summary>
        public static Game Room(Scene scene, float cameraX)
        {
            Game g = new Game();
            g.world.screen.GoToScene(scene);
            g.world.screen.ScreenScroll(new Vector3(CameraX - cameraX, 0, 0));
            Player.Step();
            g.Sounds();
            return g;
        }

        /// <summary>The same save folder, a new start of the game.</summary>
        public World Restart()
        {
            log.Clear();
            World w = World.Create();
            Player.Step();
            return w;
        }

        public List<string> Sounds()
        {
            List<string> sounds = log.FindAll(l => l.StartsWith("sound: ")).ConvertAll(l => l.Substring(7));
            log.Clear();
            return sounds;
        }

        public static GameObject Find(string name) { return World.Find(name); }

        /// <summary>
        /// Presses on the object and drags it so that its pivot comes to the point, allowing for the
        /// finger lift of a prop, holds it there, then releases.
        /// </summary>
        public static void Carry(string name, Vector3 to, float hold = 0.1f)
        {
            PickController pc = Find(name).GetComponent<PickController>();
            Vector3 from = pc.transform.position;
            Player.Down(from.x, from.y);
            Player.Move(to.x, to.y - (pc.isCharacter ? 0 : pc.pickupOffset));
            Player.Wait(hold);
            Player.Up();
        }

        public static Vector3 At(string name) { return Find(name).transform.position; }

        public static float CameraX { get { return Camera.main.transform.position.x; } }

        public void Dispose()
        {
            Assert.Empty(PlayerLoop.errors);
            Debug.output = Console.WriteLine;
            if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
        }
    }
}
