// Stand-in for the game's types that the plug-in uses; the game is a host program that no
// registry serves. Chat lines and changed cells are printed to the console.
using System;
using System.Collections.Generic;
using System.Linq;

public class ChatBox
{
    public void SendMessage(string message) => AppendMessage(0, message, "Player");

    public void AppendMessage(int senderId, string text, string senderName) =>
        Console.WriteLine(senderName == "" ? text : senderName + ": " + text);
}

public class InventoryItem
{
    public int id;
    public string name;
    public int amount;
}

public class InventoryCell
{
    public InventoryItem currentItem;

    public void UpdateCell() => Console.WriteLine("cell: " + currentItem.name + " x" + currentItem.amount);
}

public class InventoryUI
{
    public static InventoryUI Instance;
    public InventoryCell[] cells;

    public bool IsInventoryFull() => cells.All(cell => cell.currentItem != null);
}

public class ItemManager
{
    public static ItemManager Instance;
    public Dictionary<int, InventoryItem> allItems = new Dictionary<int, InventoryItem>();
}

public class PlayerStatus
{
    public void Update() { }
}
