/*
 * Registers the mod as a BepInEx plugin whose constructor sets up the logger, a Harmony instance,
 * the executing assembly and its folder; when Unity calls Start, every Harmony patch class in this
 * assembly is applied.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using System.IO;
using System.Reflection;

namespace GiveItems
{
    [BepInPlugin("mod." + AUTHOR + "." + Name, MODNAME, Version)]
    public class Main : BaseUnityPlugin
    {
        public const string MODNAME = "Give Items";
        public const string AUTHOR = "Fenlenix";
        public const string VERSION = "1.0.0.0";

        internal readonly ManualLogSource log;
        internal readonly Harmony harmony;
        internal readonly Assembly assembly;

        public readonly string modFolder;

        public const string Version = "1.0.0";
        public const string Name = "GiveItems";

        public Main()
        {
            log = Logger;
            // The Harmony id is built from the same constants as the plugin id in the attribute
            // above.
            harmony = new Harmony("mod." + AUTHOR + "." + Name);
            assembly = Assembly.GetExecutingAssembly();
            modFolder = Path.GetDirectoryName(assembly.Location);
        }

        public void Start()
        {
            harmony.PatchAll(assembly);
        }

    }
}
