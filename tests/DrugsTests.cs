using System.IO;
using System.Windows.Forms;
using GTA;
using Xunit;

namespace Drugs.Tests
{
    // The stand-in's game state is static, so these tests stay in one class and never run in parallel.
    public class DrugsTests
    {
        [Fact]
        public void LoadingTakesIntervalFromSettingsFile()
        {
            // The settings file must already exist in the working directory or this read throws;
            // it is written back in finally so later tests load the usual settings.
            string original = File.ReadAllText("scripts/Drugs.ini");
            try
            {
                File.WriteAllText("scripts/Drugs.ini", "[SETTINGS]\nINTERVAL=250\n");
                // The interval is read while the script is constructed, so the file has to be
                // written before new Drugs().
                Assert.Equal(250, new Drugs().Interval);
            }
            finally
            {
                File.WriteAllText("scripts/Drugs.ini", original);
            }
        }

        [Fact]
        public void DeleteTurnsOnThenOffRestoringTheGame()
        {
            Drugs drugs = new Drugs();
            drugs.PressKey(Keys.Delete);
            Assert.Equal("Drugs ON", Game.LastDisplayedText);
            Assert.True(drugs.Player.NeverGetsTired);

            // These values are set as if partway through a session, so the second press must reset
            // each one.
            Game.CurrentCamera.DrunkEffectIntensity = 1.5f;
            World.GravityEnabled = false;
            Game.MadDrivers = false;
            drugs.Player.IgnoredByEveryone = true;
            Game.TimeScale = 1.3f;
            drugs.PressKey(Keys.Delete);
            Assert.Equal("Drugs OFF", Game.LastDisplayedText);
            Assert.Equal(0f, Game.CurrentCamera.DrunkEffectIntensity);
            Assert.True(World.GravityEnabled);
            Assert.False(Game.MadDrivers);
            Assert.False(drugs.Player.NeverGetsTired);
            Assert.False(drugs.Player.IgnoredByEveryone);
            Assert.Equal(1f, Game.TimeScale);
        }

        [Fact]
        public void TicksWhileOnSwayCameraUntilPlayerIsIgnoredAndSpeedSwings()
        {
            Drugs drugs = new Drugs();
            drugs.PressKey(Keys.Delete);
            drugs.RaiseTick();
            Assert.Equal(0.1f, Game.CurrentCamera.DrunkEffectIntensity);
            Assert.Equal(1f, Game.CurrentCamera.Roll);

            // Each draw is a new clock-seeded Random, so the count of ticks is bounded, not expected.
            int ticks = 0;
            // Stops once both random effects have appeared, or after 100000 ticks so a script that
            // never gets there fails instead of hanging.
            while (ticks < 100000 && !(drugs.Player.IgnoredByEveryone && Game.TimeScale != 1f))
            {
                drugs.RaiseTick();
                ticks++;
            }
            Assert.True(drugs.Player.IgnoredByEveryone);
            Assert.True(Game.CurrentCamera.DrunkEffectIntensity > 0.95f);
            Assert.NotEqual(1f, Game.TimeScale);
            // Switching off puts the shared static state back for the other tests.
            drugs.PressKey(Keys.Delete);
        }

        [Fact]
        public void TicksWhileOffChangeNothing()
        {
            Drugs drugs = new Drugs();
            drugs.PressKey(Keys.Delete);
            drugs.PressKey(Keys.Delete);
            // The earlier switch-off is not asserted to reset Roll, so it is zeroed here to make
            // any roll written by a tick while off show up.
            Game.CurrentCamera.Roll = 0f;
            for (int i = 0; i < 50; i++)
            {
                drugs.RaiseTick();
            }
            Assert.True(World.GravityEnabled);
            Assert.Equal(0f, Game.CurrentCamera.Roll);
            Assert.Equal(0f, Game.CurrentCamera.DrunkEffectIntensity);
            Assert.Equal(1f, Game.TimeScale);
        }
    }
}
