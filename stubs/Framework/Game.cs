// Stands in for XNA 3.1: Microsoft.Xna.Framework.Game.

using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// The game shell and the host loop. Run reads Terminal.In a line at a time and plays each line
    /// as frames of 1/60 s (Update, then Draw), then prints to Terminal.Out what the screen shows.
    /// </summary>
    public class Game : IDisposable
    {
        private static readonly HashSet<string> buttonWords = new HashSet<string>
        {
            "a", "b", "start", "back", "up", "down", "left", "right", "click", "rclick",
        };

        private bool exitRequested;

        public Game()
        {
            Components = new GameComponentCollection();
            Content = new ContentManager();
        }

        public GameComponentCollection Components { get; private set; }

        public ContentManager Content { get; private set; }

        /// <summary>
        /// The device made by this game's GraphicsDeviceManager; null until Run starts.
        /// </summary>
        public GraphicsDevice GraphicsDevice
        {
            get { return GraphicsDeviceManager == null ? null : GraphicsDeviceManager.GraphicsDevice; }
        }

        internal GraphicsDeviceManager GraphicsDeviceManager { get; set; }

        /// <summary>
        /// Initialises every component, then loads content.
        /// </summary>
        protected virtual void Initialize()
        {
            foreach (IGameComponent component in new List<IGameComponent>(Components))
            {
                component.Initialize();
            }
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        /// <summary>
        /// Updates every enabled component.
        /// </summary>
        protected virtual void Update(GameTime gameTime)
        {
            // Components are updated in the order they were added, which differs from XNA, where
            // Game orders updateable components by UpdateOrder.
            foreach (IGameComponent component in new List<IGameComponent>(Components))
            {
                GameComponent gameComponent = component as GameComponent;
                if (gameComponent != null && gameComponent.Enabled)
                {
                    gameComponent.Update(gameTime);
                }
            }
        }

        /// <summary>
        /// Draws nothing here, whereas XNA's Game draws its visible drawable components.
        /// </summary>
        protected virtual void Draw(GameTime gameTime)
        {
        }

        /// <summary>
        /// Creates the graphics device, initialises, then plays input lines until Exit is called or
        /// the input ends.
        /// </summary>
        public void Run()
        {
            if (GraphicsDeviceManager != null)
            {
                GraphicsDeviceManager.CreateDevice();
            }
            Initialize();
            // Unlike XNA's clock-driven loop in a window, frames advance only as input lines are
            // read, so game time follows the input rather than the wall clock.
            while (!exitRequested)
            {
                string line = Terminal.In.ReadLine();
                if (line == null)
                {
                    break;
                }
                PlayLine(line);
            }
            UnloadContent();
            Terminal.Out.Flush();
        }

        /// <summary>
        /// Holds nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Ends Run right after the frame being played.
        /// </summary>
        public void Exit()
        {
            exitRequested = true;
        }

        private void PlayLine(string line)
        {
            string trimmed = line.Trim();
            if (trimmed.StartsWith("#", StringComparison.Ordinal))
            {
                return;
            }

            string[] words = trimmed.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            HashSet<string> held = new HashSet<string>();
            bool look = false;
            bool moved = false;
            int mouseX = Terminal.MouseX;
            int mouseY = Terminal.MouseY;
            int wait = 0;
            for (int i = 0; i < words.Length; i++)
            {
                string word = words[i];
                if (buttonWords.Contains(word))
                {
                    held.Add(word);
                }
                else if (word == "look")
                {
                    look = true;
                }
                else if (word == "mouse" && i + 2 < words.Length &&
                    int.TryParse(words[i + 1], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out mouseX) &&
                    int.TryParse(words[i + 2], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out mouseY))
                {
                    moved = true;
                    i += 2;
                }
                else if (word == "wait" && i + 1 < words.Length &&
                    int.TryParse(words[i + 1], NumberStyles.None, CultureInfo.InvariantCulture, out int frames))
                {
                    wait += frames;
                    i += 1;
                }
                else
                {
                    Terminal.Print("? unknown input: " + line);
                    Terminal.Out.Flush();
                    return;
                }
            }

            if (moved)
            {
                Terminal.MouseX = mouseX;
                Terminal.MouseY = mouseY;
            }
            if (words.Length == 0)
            {
                PlayFrame();
            }
            // Named buttons are held for one frame and released for the next, so one line such as
            // "a" gives a full press and release.
            if (held.Count > 0)
            {
                Terminal.Held.UnionWith(held);
                PlayFrame();
                Terminal.Held.Clear();
                PlayFrame();
            }
            else if (moved)
            {
                PlayFrame();
            }
            for (int i = 0; i < wait; i++)
            {
                PlayFrame();
            }
            Terminal.PrintScreen(look);
        }

        /// <summary>
        /// One frame of 1/60 s, unless Exit has been called.
        /// </summary>
        private void PlayFrame()
        {
            if (exitRequested)
            {
                return;
            }
            Terminal.Frame++;
            Terminal.ClearDrawn();
            GameTime gameTime = new GameTime(Terminal.FramesToTime(Terminal.Frame), Terminal.FramesToTime(1));
            Update(gameTime);
            Draw(gameTime);
        }
    }
}
