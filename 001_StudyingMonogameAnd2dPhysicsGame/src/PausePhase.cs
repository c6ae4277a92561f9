/*
 * Shows the pause screen over a darkened snapshot of the game, with a "pause" caption and two menu
 * items. The constructor keeps the interrupted GamePhase, shows the mouse, stops the timer and
 * switches music. Each update moves the selection with the arrow keys, updates the items, and
 * handles Space and Escape. Rendering adds the caption and items to Global.FixedGeometry and then
 * draws it. BackToGame undoes the pause changes and restores the same GamePhase object, so play
 * continues from where it stopped.
 */
using System.Windows.Forms;

using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Input;
using System.Collections.Generic;
using SdlDotNet.Graphics;
using System.Drawing;
using SdlDotNet.Graphics.Primitives;

using Keyboard = VelvaLin.GameFramework.SdlDotNet.Keyboard;
using Mouse = VelvaLin.GameFramework.SdlDotNet.Mouse;

namespace vector_survive
{
    class PausePhase : BasePhase
    {
        private const string GAME_STRING = "back to game";
        private const string TITLE_STRING = "back to title";
        private const byte MASK_ALPHA = 160;

        private int selectedMenu;
        private List<MenuItem> menuItems;
        private Geometry fixedGeometry;

        /// <summary>
        /// The phase that was running when pause began; restoring this instance resumes the game
        /// instead of starting a new one.
        /// </summary>
        private GamePhase gamePhase;
        private Surface screenshot;

        public PausePhase(GamePhase gamePhase)
        {
            this.gamePhase = gamePhase;

            Mouse.Visible = true;

            GameState.TimeIndicator.Stop();

            fixedGeometry = new Geometry();
            Geometry geo = Font.GetStringGeometry("pause", Color.Gray, Global.CAPTION_SIZE, Global.CAPTION_GAP);
            fixedGeometry.Add(geo, Game.Resolution.Width / 2, Game.Resolution.Height / 3);

            menuItems = new List<MenuItem>();
            MenuItem item = new MenuItem(Font.GetStringGeometry(GAME_STRING, Color.White, Global.MENU_SIZE));
            item.Activated += delegate { this.BackToGame(); };
            menuItems.Add(item);

            item = new MenuItem(Font.GetStringGeometry(TITLE_STRING, Color.White, Global.MENU_SIZE));
            // Going to the title makes a new TitlePhase and does not run BackToGame.
            item.Activated += delegate { Game.Phase = new TitlePhase(); };
            menuItems.Add(item);

            // 位置調整
            Point2D location = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height * 2 / 3);
            // Centers the list on two thirds of the screen height: with two items and padding 48,
            // they sit 24 pixels above and 24 pixels below it.
            location.Y -= (menuItems.Count - 1) * Global.MENU_PADDING / 2;
            for (int i = 0; i < menuItems.Count; i++)
            {
                menuItems[i].Location = location;
                location.Y += Global.MENU_PADDING;
            }

            Global.BgmSwitch(0);
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            // メニュー選択の上下
            if (Keyboard.GetKeyState(Key.UpArrow) == KeyPhase.Pressed)
            {
                selectedMenu -= 1;
            }
            if (Keyboard.GetKeyState(Key.DownArrow) == KeyPhase.Pressed)
            {
                selectedMenu += 1;
            }
            // The C# remainder keeps the sign of the left operand, so Up from item 0 gives -1 % 2
            // = -1, and the correction below turns it into 1, wrapping to the last item.
            selectedMenu %= menuItems.Count;
            if (selectedMenu < 0)
            {
                selectedMenu += menuItems.Count;
            }

            // 各項目の処理
            for (int i = 0; i < menuItems.Count; i++)
            {
                // Setting Focused every frame is fine because its setter plays the sound only when
                // focus changes.
                menuItems[i].Focused = (selectedMenu == i);
                menuItems[i].Update(args);
            }

            // 実行
            if (Keyboard.GetKeyState(Key.Space) == KeyPhase.Pressed)
            {
                menuItems[selectedMenu].Activate();
                // Returning here keeps Escape from also being handled in the frame where an item
                // ran.
                return;
            }

            // 戻る
            if (Keyboard.GetKeyState(Key.Escape) == KeyPhase.Pressed)
            {
                this.BackToGame();
            }
        }

        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            // The snapshot is taken once, on the first render, before the base call, from what the
            // screen holds then; it is reused every frame after that.
            if (screenshot == null)
            {
                screenshot = args.Screen.Clone(true) as Surface;

                Surface mask = new Surface(Game.Resolution);
                mask.Fill(Color.Black);
                mask.AlphaBlending = true;
                mask.Transparent = false;
                // A black layer at alpha 160 of 255 darkens the snapshot.
                mask.Alpha = MASK_ALPHA;

                screenshot.Blit(mask);
            }

            base.RenderImplementation(args);

            args.Screen.Blit(screenshot);

            // The caption is added to the shared geometry on every frame, and the items add theirs
            // in Render, before everything is drawn in the single call below.
            Global.FixedGeometry.Add(fixedGeometry);

            foreach (MenuItem item in menuItems)
            {
                item.Render(args);
            }

            Global.FixedGeometry.Render(args.Screen);
        }

        private void BackToGame()
        {
            Mouse.Visible = false;

            GameState.TimeIndicator.Start();
            Game.Phase = gamePhase;
            // Track 1 is the game music; the constructor switched to track 0 for the pause screen.
            Global.BgmSwitch(1);
        }
    }
}
