/*
 * Drives the plug-in through the chat box and checks its replies and the cells it fills. The
 * static constructor starts the plug-in once, while xUnit's per-test constructor rebuilds the
 * catalogue and three empty cells, so tests share patches but not inventory.
 */
using System;
using System.IO;
using GiveItems;
using Xunit;

public class GiveItemTests
{
    // Harmony patches are process-wide, so the plug-in is created and started once, as the loader does.
    static GiveItemTests() => new Main().Start();

    public GiveItemTests() => Program.NewGame();

    static string Send(string line)
    {
        var output = new StringWriter();
        // Redirects the console so the chat reply printed by AppendMessage comes back as the
        // return value.
        Console.SetOut(output);
        new ChatBox().SendMessage(line);
        return output.ToString();
    }

    static InventoryCell[] Cells => InventoryUI.Instance.cells;

    [Fact]
    public void IdFillsFirstEmptyCellOrTopsUpStackMetFirst()
    {
        Assert.Contains("Sucessfully gave 5 Wood", Send("/giveitem 1 5"));
        // The doubled space checks that extra blanks are tolerated, and Stone lands in the next
        // empty cell.
        Send("/giveitem  2 1");
        Send("/giveitem 1 3");
        // The second Wood grant tops up the first stack: 5 plus 3 gives 8.
        Assert.Equal((1, 8), (Cells[0].currentItem.id, Cells[0].currentItem.amount));
        Assert.Equal(0, ItemManager.Instance.allItems[1].amount);
        Assert.Equal(2, Cells[1].currentItem.id);
        Assert.Null(Cells[2].currentItem);
    }

    [Fact]
    public void NameIsFoundWithUnderscoresAsSpacesIgnoringCase()
    {
        Assert.Contains("Sucessfully gave 2 rusty old WRENCH", Send("/giveitem rusty_old_WRENCH 2"));
        Send("/giveitem RUSTY_OLD_WRENCH 3");
        Assert.Equal((3, 5), (Cells[0].currentItem.id, Cells[0].currentItem.amount));
        Assert.Equal(0, ItemManager.Instance.allItems[3].amount);
        Assert.Null(Cells[1].currentItem);
    }

    [Fact]
    public void MistakesAreAnswered()
    {
        Assert.Contains("Invalid integer put for amount!", Send("/giveitem 1 many"));
        Assert.Contains("Invalid integer put for amount!", Send("/giveitem Wood many"));
        Assert.Null(Cells[0].currentItem);
        Assert.Contains("This item doesnt exist!", Send("/giveitem"));
        Assert.Contains("This item doesnt exist!", Send("/giveitem 99 1"));
        // Filling every cell makes IsInventoryFull true before a grant is tried.
        foreach (var cell in Cells) cell.currentItem = new InventoryItem { id = 4 };
        Assert.Contains("Your inventory is full!", Send("/giveitem 1 1"));
    }
}
