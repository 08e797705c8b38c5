/*
 * Renders each frame into a small off-screen target and then stretches that image onto the back
 * buffer. The constructor sets up gamer services and the device manager. LoadContent builds the
 * shared graphics data, asset store, back-buffer wrapper, options, audio and input, then calls the
 * overridable LoadContent hook, and falls back to an 80x60 target if the hook set none. Each
 * Update refreshes audio and, while the system guide is hidden, checks for a new stretch
 * rectangle, reads input and runs UpdateGame. Draw calls DrawScene to fill the small target and
 * FinaliseScene to scale it up, so subclasses override those hooks rather than Draw or Update.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using RalneDor.Data;
using RalneDor.Gfx;

namespace RalneDor.Engine
{
    public class BaseApp : Game
    {
        protected GraphicsDeviceManager graphics;
        protected Gfx.Data gfx;
        private Assets assets;
        protected TargetMain targetMain;
        protected Target target;
        protected AudioMngr audioMngr;
        protected Options options;
        protected InputMngr input;

        public BaseApp(string[] args)
        {
            // Registering the gamer services component is what lets Guide.IsVisible be queried
            // each Update.
            Components.Add(new GamerServicesComponent(this));

            bool isFullScreen = args.Contains("-f");

            graphics = new GraphicsDeviceManager(this);
            SetMainBufferData(graphics, isFullScreen);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// The default back buffer is a windowed 640x480; subclasses override this to choose their
        /// own size and full-screen handling.
        /// </summary>
        protected virtual void SetMainBufferData(GraphicsDeviceManager graphics, bool isFullScreen)
        {
            graphics.PreferredBackBufferWidth = 640;
            graphics.PreferredBackBufferHeight = 480;
            graphics.IsFullScreen = false;
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            gfx = new Gfx.Data(this.GraphicsDevice, Content);
            assets = new Assets(Content);
            assets.LoadFont("debug", "fonts/debug");
            assets.LoadFont("debug2", "fonts/debug2");

            // TargetMain captures whatever render target the device has bound, so it is built
            // here, before any Target has been bound.
            targetMain = new TargetMain(gfx, true);

            options = new Options();
            audioMngr = new AudioMngr(assets, options);
            input = new InputMngr(this);

            // Subclasses load their own assets here and may assign target; options, audio and
            // input already exist by this point.
            LoadContent(gfx, assets);

            // Fallback scene target of 80x60 pixels, later stretched into stretchTo by
            // FinaliseScene.
            if (target == null)
                target = new Target(gfx, 80, 60, true);
        }

        protected virtual void LoadContent(Gfx.Data gfx, Assets assets)
        {
        }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {
            // Audio keeps updating while the guide overlay is open; only scaling, input and game
            // logic pause.
            audioMngr.Update();

            if (!Guide.IsVisible)
            {
                ProcessBackBufferScaleChanges();

                input.Update();

                UpdateGame(gameTime);
            }

            base.Update(gameTime);
        }

        protected virtual void UpdateGame(GameTime gameTime)
        {
        }

        protected override void Draw(GameTime gameTime)
        {
            DrawScene(gameTime);

            FinaliseScene();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Everything drawn here lands in the small target, whose texture FinaliseScene then reads
        /// after binding targetMain; subclasses override this to draw the real scene.
        /// </summary>
        protected virtual void DrawScene(GameTime gameTime)
        {
            target.SetAsRenderTarget(true);

            this.GraphicsDevice.Clear(Color.DarkOliveGreen);

            target.Sprites.Batch.DrawString(assets.Font("debug2"), "hello", new Vector2(10, 10), Color.White);
            
            target.SetAsRenderTarget(false);
        }

        public float rot;

        public delegate void OnStretchImageChanged(Rectangle fullScreen, Rectangle stretchTo, Rectangle original);
        public event OnStretchImageChanged StretchImageChanged;
        Rectangle stretchTo;
        /// <summary>
        /// Polls the options each frame and raises StretchImageChanged only when the rectangle
        /// differs from the previous frame's. Because stretchTo starts as an empty rectangle, the
        /// first non-empty value also fires it. The arguments are the back-buffer rectangle, the
        /// new stretch rectangle and the scene target's rectangle.
        /// </summary>
        private void ProcessBackBufferScaleChanges()
        {
            Rectangle old = stretchTo;
            stretchTo = options.GetStretchToRect();
            if (old != stretchTo)
            {
                if (StretchImageChanged != null)
                {
                    StretchImageChanged(targetMain.Rectangle, stretchTo, target.Rectangle);
                }
            }
        }

        private void FinaliseScene()
        {
            this.targetMain.SetAsRenderTarget(true);

            targetMain.Sprites.Use(true);
            
            this.GraphicsDevice.Clear(Color.Black);

            // Point sampling keeps each low-resolution pixel a hard-edged block when stretched;
            // with smooth_pixels on, the current filters are left unchanged.
            if (!options.Bools["smooth_pixels"])
            {
                this.GraphicsDevice.SamplerStates[0].MagFilter = TextureFilter.Point;
                this.GraphicsDevice.SamplerStates[0].MinFilter = TextureFilter.Point;
                this.GraphicsDevice.SamplerStates[0].MipFilter = TextureFilter.Point;
            }
            
            this.gfx.Dev.RenderState.SeparateAlphaBlendEnabled = false;
            this.gfx.Dev.RenderState.SourceBlend = Blend.SourceAlpha;
            this.gfx.Dev.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

            if (stretchTo.Width < targetMain.Rectangle.Width ||
                stretchTo.Height < targetMain.Rectangle.Height)
            {
                this.GraphicsDevice.Clear(Color.Black);
            }
            // Scales the whole scene texture into stretchTo; for example, an 80x60 target drawn
            // into a 640x480 rectangle turns each scene pixel into an 8x8 block.
            targetMain.Sprites.Batch.Draw(target.Texture, stretchTo, Color.White);

            targetMain.Sprites.Use(false);

            targetMain.SetAsRenderTarget(false);
        }
    }
}
