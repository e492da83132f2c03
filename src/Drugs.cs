/*
 * A GTA script toggles a drug-like effect with the Delete key. While it is on, each timer tick
 * randomly switches gravity, then either steps the drunk-camera intensity or rolls a number that
 * may play an echo, re-arm the intensity step and swing the game's time scale. The constructor
 * loads both WAV files fully into memory streams for the sound players and runs the tick at the
 * INTERVAL setting, 400 ms by default. Turning the effect off restores the camera, gravity, time
 * scale and player flags.
 */
using System;
using GTA;
using System.Media;
using System.IO;

namespace Drugs
{
    public class Drugs : GTA.Script
    {

        bool effect;
        /// <summary>
        /// Gates all tick work; effect decides which of the two tick branches runs next.
        /// </summary>
        bool incept;
        bool maleje;
        bool hellspeed;
        bool timedown;
        int losowanie;
        int grawitacja;
        float pijany = 0.01f;
        float gamespeed = 1.0f;
        System.Media.SoundPlayer laugh;
        System.Media.SoundPlayer echo;

        public Drugs()
        {
            BindKey(System.Windows.Forms.Keys.Delete, new GTA.KeyPressDelegate(DrugsON_OFF));
            this.laugh = new System.Media.SoundPlayer();
            this.echo = new System.Media.SoundPlayer();
            laugh.Stream = new MemoryStream(loadFile(@"./scripts/DrugsSounds/laugh.wav"));
            echo.Stream = new MemoryStream(loadFile(@"./scripts/DrugsSounds/echo.wav"));
            Tick += new System.EventHandler(DrugsGO);
            Interval = Settings.GetValueInteger("INTERVAL", "SETTINGS", 400);
        }

        /// <summary>
        /// Next excludes max, so Ra(1, 10) yields 1 to 9.
        /// </summary>
        int Ra(int min, int max) //randomizacja
        {
            return new System.Random().Next(min, max);
        }

        void DrugsON_OFF()
        {
            if (incept == true)
            {
                Game.DisplayText("Drugs OFF");
                incept = false;
                effect = false;
                Game.CurrentCamera.DrunkEffectIntensity = 0f;
                World.GravityEnabled = true;
                Game.MadDrivers = false;
                Player.NeverGetsTired = false;
                Player.IgnoredByEveryone = false;
                laugh.Stop();
                echo.Stop();
                hellspeed = false;
                Game.TimeScale = 1.0f;
                gamespeed = 1.0f;
            }
            else
            {
                Game.DisplayText("Drugs ON");
                Player.NeverGetsTired = true;
                incept = true;
                // Turning on restarts the intensity climb from 0.1 and arms the intensity branch
                // for the first tick.
                pijany = 0.1f;
                effect = true;
            }
        }

        void DrugsGO(object sender, EventArgs e)
        {
            if (incept == true)
            {
                grawitacja = Ra(1, 10);
                Game.CurrentCamera.Roll = 1f;
                // Values 4 to 9 disable gravity, so about six ticks in nine have it off.
                if (grawitacja > 3)  //grawitacja - ponieważ większa wartość więcej czasów ma true, tym bardziej latają ludzie
                {
                    World.GravityEnabled = false;
                }
                else
                {
                    World.GravityEnabled = true;
                }

                if (effect == true)
                {
                    Game.CurrentCamera.DrunkEffectIntensity = pijany;
                    // Intensity climbs by 0.1 per intensity tick from 0.1, reaching about 1.0
                    // after nine steps; the tolerance absorbs float drift. It can match again on
                    // the way down.
                    if (Math.Abs(pijany - 1f) < 0.05f)
                    {
                        laugh.Play();
                        Player.IgnoredByEveryone = true;
                        hellspeed = true; //włącz przyspieszanie czasu
                    }
                    // Once past 2, maleje makes intensity fall until it drops below 0, then it
                    // climbs again.
                    if (pijany > 2f)
                    {
                        maleje = true;
                    }
                    if (maleje == true)
                    {
                        pijany = pijany - 0.1f;
                    }
                    else
                    {
                        pijany = pijany + 0.1f;
                    }

                    if (pijany < 0f)
                    {
                        maleje = false;
                    }

                    // Clearing effect sends the next tick to the random branch, which re-arms it
                    // only on 93 to 99.
                    effect = false;
                }

                else
                {
                    losowanie = Ra(1, 100);
                    // Only 99 of the possible 1 to 99 plays the echo.
                    if (losowanie > 98)
                    {
                        echo.Play();
                    }
                    if (losowanie > 92)
                    {
                        effect = true;
                    }

                    // The time scale rises by 0.1 from 1.0 until it passes 1.4, then falls by 0.12
                    // until below 0.8. On the tick timedown flips, the second block also runs, so
                    // the rise turns straight into a drop.
                    if (losowanie > 60 && hellspeed == true)
                    {
                        Game.TimeScale = gamespeed;
                        if (timedown == false)
                        {
                            gamespeed = gamespeed + 0.1f;
                            Game.TimeScale = gamespeed;
                            if (gamespeed > 1.4f)
                            {
                                timedown = true;
                            }
                        }
                        if (timedown == true)
                        {
                            gamespeed = gamespeed - 0.12f;
                            Game.TimeScale = gamespeed;
                            if (gamespeed < 0.8f)
                            {
                                timedown = false;
                            }
                        }
                    }
                }
            }
        }

        private byte[] loadFile(string path)
        {
            // The whole file is read with one Read call into a buffer sized to its length; the
            // returned bytes back the MemoryStream.
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] tempBuffer = new byte[fs.Length];
            fs.Read(tempBuffer, 0, System.Convert.ToInt32(fs.Length));
            fs.Close();
            return tempBuffer;
        }
    }
}
