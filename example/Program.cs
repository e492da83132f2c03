using System;
using System.Drawing;
using System.Windows.Forms;
using GTA;

namespace Example
{
    // Does the script hook's part: creates the Drugs script, hands it key presses and ticks it at
    // its Interval, showing the stand-in's game state after each tick.
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Drugs.Drugs script = new Drugs.Drugs();
            Label state = new Label { Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 11f) };
            Form form = new Form { Text = "Drugs", ClientSize = new Size(420, 220) };
            form.Controls.Add(state);
            form.KeyDown += (sender, e) => script.PressKey(e.KeyCode);
            // The interval is copied once at startup, so later changes to script.Interval do not
            // retime the timer.
            Timer timer = new Timer { Interval = script.Interval };
            timer.Tick += (sender, e) =>
            {
                script.RaiseTick();
                state.Text = "Text: " + Game.LastDisplayedText
                    + "\nGravity: " + World.GravityEnabled
                    + "\nDrunk intensity: " + Game.CurrentCamera.DrunkEffectIntensity
                    + "\nRoll: " + Game.CurrentCamera.Roll
                    + "\nTime scale: " + Game.TimeScale
                    + "\nMad drivers: " + Game.MadDrivers
                    + "\nNever gets tired: " + script.Player.NeverGetsTired
                    + "\nIgnored by everyone: " + script.Player.IgnoredByEveryone;
            };
            timer.Start();
            Application.Run(form);
        }
    }
}
