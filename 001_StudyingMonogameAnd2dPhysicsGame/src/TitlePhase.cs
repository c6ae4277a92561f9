/*
 * Title screen with a three-item menu. The constructor builds the fixed text once: the title plus
 * two footer lines anchored to the bottom corners. It creates start, ranking and quit items, whose
 * Activated handlers set Game.Phase or call Game.Quit, and stacks them vertically around two
 * thirds of the screen height. Each update moves the selection with the up and down keys, wrapping
 * at both ends. It then sets focus on only the selected item, updates every item, and activates
 * the selected one when space is pressed. Rendering adds the fixed text, lets each item render,
 * and draws the world list before the fixed list.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;
using System.Drawing;
using Keyboard = VelvaLin.GameFramework.SdlDotNet.Keyboard;

namespace vector_survive
{
    class TitlePhase : BasePhase
    {
        #region constants
        const string TITLE_STRING = "vector survive";
        const int TITLE_SIZE = 16;

        const string COPY_STRING = "copyright (c) 2012 taltara(program) selsanor(bgm)";
        const string VERSION_STRING = "version 1.0.0.0";
        const int FOOTER_SIZE = 6;

        const string GAME_STRING = "start";
        const string RANKING_STRING = "ranking";
        const string QUIT_STRING = "quit";
        #endregion
        int selectedMenu;
        List<MenuItem> menuItems;

        Geometry fixedGeometry;

        public TitlePhase()
        {
            fixedGeometry = new Geometry();

            Geometry stringGeometry = Font.GetStringGeometry(TITLE_STRING, Color.Gray, TITLE_SIZE, Global.CAPTION_GAP);
            fixedGeometry.Add(stringGeometry, Game.Resolution.Width / 2, Game.Resolution.Height / 3);

            stringGeometry = Font.GetStringGeometry(COPY_STRING, Color.Gray, FOOTER_SIZE, .5f, Font.HorizontalPosition.Right, Font.VerticalPosition.Bottom);
            fixedGeometry.Add(stringGeometry, Game.Resolution.Width - 10, Game.Resolution.Height - 10);

            stringGeometry = Font.GetStringGeometry(VERSION_STRING, Color.Gray, FOOTER_SIZE, .5f, Font.HorizontalPosition.Left, Font.VerticalPosition.Bottom);
            fixedGeometry.Add(stringGeometry, 10, Game.Resolution.Height - 10);

            menuItems = new List<MenuItem>();
            var item = new MenuItem(Font.GetStringGeometry(GAME_STRING, Color.White, Global.MENU_SIZE));
            item.Activated += new MethodInvoker(() => { Game.Phase = new GamePhase(); });
            menuItems.Add(item);

            item = new MenuItem(Font.GetStringGeometry(RANKING_STRING, Color.White, Global.MENU_SIZE));
            item.Activated += new MethodInvoker(() => { Game.Phase = new RankingPhase(); });
            menuItems.Add(item);

            item = new MenuItem(Font.GetStringGeometry(QUIT_STRING, Color.White, Global.MENU_SIZE));
            item.Activated += new MethodInvoker(() => { Game.Quit(); });
            menuItems.Add(item);

            var location = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height * 2 / 3);
            // Moving up by half of the total spacing centres the stack. With 3 items and a padding
            // of 40, the first item sits 40 above the two-thirds line and the last 40 below it.
            location.Y -= (menuItems.Count - 1) * Global.MENU_PADDING / 2;
            for(int i = 0;i < menuItems.Count;i++) {
                menuItems[i].Location = location;
                location.Y += Global.MENU_PADDING;
            }
            Global.BgmSwitch(0);
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            if(Keyboard.GetKeyState(Key.UpArrow) == KeyPhase.Pressed) {
                selectedMenu--;
            }

            if(Keyboard.GetKeyState(Key.DownArrow) == KeyPhase.Pressed) {
                selectedMenu++;
            }

            // C# % keeps the sign of the dividend, so pressing up at item 0 gives -1, which stays
            // -1 and is lifted to 2, the last item. Pressing down at item 2 gives 3 % 3 = 0.
            selectedMenu %= menuItems.Count;
            if(selectedMenu < 0) { selectedMenu += menuItems.Count; }

            for(int i = 0;i < menuItems.Count;i++) {
                // Focus is reassigned on every item each update, so exactly one item is focused.
                menuItems[i].Focused = (selectedMenu == i);
                menuItems[i].Update(args);
            }

            // Space is checked after the selection moves, so a frame with both down and space
            // activates the newly selected item.
            if(Keyboard.GetKeyState(Key.Space) == KeyPhase.Pressed) {
                menuItems[selectedMenu].Activate();
            }
        }

        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            base.RenderImplementation(args);

            Global.FixedGeometry.Add(fixedGeometry);
            foreach(var item in menuItems) {
                item.Render(args);
            }

            // The world list is drawn first, so the fixed list is drawn over it.
            Global.WorldGeometry.Render(args.Screen);
            Global.FixedGeometry.Render(args.Screen);
        }
    }
}
