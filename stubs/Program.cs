// Stand-in start: does the game's and the mod loader's part. It sets up a small item catalogue and
// an inventory of empty cells, loads each plug-in assembly named on the command line, creates each
// [BepInPlugin] class and calls its Start, then sends each line of standard input to the chat.
using System;
using System.Linq;
using System.Reflection;
using BepInEx;

public static class Program
{
    public static void NewGame()
    {
        ItemManager.Instance = new ItemManager();
        foreach (var (id, name) in new[] { (1, "Wood"), (2, "Stone"), (3, "Rusty Old Wrench"), (4, "Rope") })
            ItemManager.Instance.allItems[id] = new InventoryItem { id = id, name = name };
        InventoryUI.Instance = new InventoryUI { cells = new[] { new InventoryCell(), new InventoryCell(), new InventoryCell() } };
    }

    public static void Main(string[] args)
    {
        NewGame();
        foreach (var path in args)
            foreach (var type in Assembly.LoadFrom(path).GetTypes().Where(type => type.IsDefined(typeof(BepInPlugin))))
                type.GetMethod("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(Activator.CreateInstance(type), null);
        var chat = new ChatBox();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { chat.SendMessage(line); }
            catch (Exception e) { Console.WriteLine(e); } // the engine logs it and goes on
        }
    }
}
