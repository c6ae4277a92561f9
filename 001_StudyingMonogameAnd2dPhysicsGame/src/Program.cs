/*
 * Entry point. It asks with a Yes/No message box whether to run fullscreen, then sets up an
 * 800x600 game at a target of 60 FPS that starts on the title screen. It loads the ranking from
 * save.bin if that file exists and otherwise fills in a default ranking. It then runs the game
 * loop and saves once the loop returns.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using vector_survive.Properties;

namespace vector_survive
{
    static class Program
    {
        const string SAVEFILE = "save.bin";

        const string RANKING_DEFAULT_NAME = "taltara";
        const int RANKING_DEFAULT_SCORE_FACTOR = 1000;

        [STAThread]
        static void Main()
        {
            Game.Fullscreen = (MessageBox.Show("フルスクリーンで起動しますか？", "vector survive", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);

            Game.Resolution = new Size(800, 600);
            Game.ScreenScale = 1.000f;

            if(Game.Fullscreen) {
                var screenBounds = Screen.PrimaryScreen.Bounds;
                var screenWidth = screenBounds.Width;
                var screenHeight = screenBounds.Height;
                Game.MarginColor = Color.Black;
                // The 800x600 area is centred on the screen with black margins; on a 1920x1080
                // screen the margins are 560 on each side and 240 top and bottom.
                var marginX = (screenWidth - Game.Resolution.Width) / 2;
                var marginY = (screenHeight - Game.Resolution.Height ) / 2;
                Game.Margin = new Padding(marginX, marginY, marginX, marginY);
            }

            Game.TargetFps = 60;
            Game.WindowCaption = "vector survive";
            Game.WindowIcon = Resources.icon;
            Game.ShowFpsOnCaption = false;
            Game.Phase = new TitlePhase();

            if(File.Exists(SAVEFILE)) {
                SaveData.Load(SAVEFILE);
            } else {
                for(int i = 1;i <= Ranking.LENGTH;i++) {
                    // The default scores fall by rank: rank i gets (LENGTH + 1 - i) * 1000, so
                    // with a LENGTH of 5 the scores run 5000, 4000, 3000, 2000, 1000.
                    Global.Ranking[i] = new RankingRecord(RANKING_DEFAULT_NAME, (Ranking.LENGTH + 1 - i) * RANKING_DEFAULT_SCORE_FACTOR);
                }
            }
            Game.Run();
            // Saving runs only after Game.Run has returned.
            SaveData.Save(SAVEFILE);
        }
    }
}
