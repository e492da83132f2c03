// Stand-in for the game's .NET script hook: only what src/Drugs.cs calls, with the game and world
// state kept in static properties and the player's with each script, and one call each for a host
// to hand a script a key press and a tick.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace GTA
{
    public delegate void KeyPressDelegate();

    public class Script
    {
        readonly Dictionary<Keys, KeyPressDelegate> boundKeys = new Dictionary<Keys, KeyPressDelegate>();

        public Script()
        {
            Settings = new SettingsFile(Path.Combine("scripts", GetType().Name + ".ini"));
        }

        public event EventHandler Tick;

        public int Interval { get; set; }

        public SettingsFile Settings { get; }

        public Player Player { get; } = new Player();

        public void BindKey(Keys key, KeyPressDelegate method)
        {
            boundKeys[key] = method;
        }

        // For the host: runs the delegate bound to key, if any.
        public void PressKey(Keys key)
        {
            KeyPressDelegate method;
            if (boundKeys.TryGetValue(key, out method))
            {
                method();
            }
        }

        // For the host: raises Tick once.
        public void RaiseTick()
        {
            if (Tick != null)
            {
                Tick(this, EventArgs.Empty);
            }
        }
    }

    public class SettingsFile
    {
        readonly string path;

        public SettingsFile(string path)
        {
            this.path = path;
        }

        // Reads name=value under [category]; defaultValue where the file, the key or a number is missing.
        public int GetValueInteger(string name, string category, int defaultValue)
        {
            if (!File.Exists(path))
            {
                return defaultValue;
            }
            string section = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int equals = line.IndexOf('=');
                int value;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                }
                else if (equals > 0 && string.Equals(section, category, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, equals).Trim(), name, StringComparison.OrdinalIgnoreCase))
                {
                    return int.TryParse(line.Substring(equals + 1).Trim(), out value) ? value : defaultValue;
                }
            }
            return defaultValue;
        }
    }

    public class Player
    {
        public bool NeverGetsTired { get; set; }

        public bool IgnoredByEveryone { get; set; }
    }

    public class Camera
    {
        public float DrunkEffectIntensity { get; set; }

        public float Roll { get; set; }
    }

    public static class Game
    {
        public static string LastDisplayedText { get; private set; }

        public static Camera CurrentCamera { get; } = new Camera();

        public static bool MadDrivers { get; set; }

        public static float TimeScale { get; set; } = 1f;

        public static void DisplayText(string text)
        {
            LastDisplayedText = text;
        }
    }

    public static class World
    {
        public static bool GravityEnabled { get; set; } = true;
    }
}
