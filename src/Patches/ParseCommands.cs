/*
 * Adds a "giveitem" chat command through a Harmony postfix that runs after every
 * ChatBox.SendMessage. giveItem reads the second word either as a numeric id into
 * ItemManager.Instance.allItems or as a name with underscores for spaces. It then adds the amount
 * to a cell already holding the item or puts a copy from copyWithAmount in an empty cell, and
 * replies in chat through replyToExecutor.
 */
using HarmonyLib;

namespace GiveItems.Patches
{
    /// <summary>
    /// The class-level attribute lets the PatchAll call in the plugin's Start find the patch
    /// methods below.
    /// </summary>
    [HarmonyPatch]
    internal class ParseCommands
    {
        [HarmonyPatch(typeof(ChatBox), "SendMessage")]
        private static void Postfix(ChatBox __instance, string message)
        {
            // Substring(1) drops the one-character prefix. For example, "/giveitem 12 5" splits
            // into ["giveitem", "12", "5"]; extra spaces make no empty words.
            string[] args = message.Substring(1).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            // Lower-casing makes "/GIVEITEM" match too; a message with no words yields an empty
            // name that matches no case.
            string commandName = args.Length > 0 ? args[0].ToLower() : "";

            switch (commandName){
                case "giveitem":
                    {
                        giveItem(__instance, args);
                        break;
                    }
            }
        }

        private static void giveItem(ChatBox chatBox, string[] args){
            if (args.Length < 2){ // No id or name was given
                replyToExecutor(chatBox, "This item doesnt exist! (/giveitem id amount)");
                return;
            }
            // Only the first character is tested, so "12abc" takes the id branch, and its
            // int.Parse throws a FormatException that the last catch answers.
            if (char.IsDigit(args[1], 0)){
                try{ // The item can sometimes be null
                    if (!InventoryUI.Instance.IsInventoryFull()){
                        // Cells are visited in order and the loop stops at the first empty cell or
                        // the first cell with the same id, so an earlier empty cell gets a new
                        // copy even if a later cell already holds that id.
                        foreach (InventoryCell cell in InventoryUI.Instance.cells){
                            if (cell.currentItem == null){
                                // The id and the amount are both parsed before the assignment, so
                                // a bad amount throws while the cell is still empty.
                                cell.currentItem = copyWithAmount(ItemManager.Instance.allItems[int.Parse(args[1])], int.Parse(args[2]));
                                cell.UpdateCell();

                                replyToExecutor(chatBox, "Sucessfully gave " + args[2] + " " + ItemManager.Instance.allItems[int.Parse(args[1])].name);
                                break;
                            }
                            else{
                                if (cell.currentItem.id == int.Parse(args[1])){
                                    // Nothing caps the stack, and a negative amount such as -3
                                    // parses and lowers it.
                                    cell.currentItem.amount += int.Parse(args[2]);
                                    cell.UpdateCell();

                                    replyToExecutor(chatBox, "Sucessfully gave " + args[2] + " " + ItemManager.Instance.allItems[int.Parse(args[1])].name);
                                    break;
                                }
                            }
                        }
                    }
                    else{
                        replyToExecutor(chatBox, "Your inventory is full!");
                    }
                }
                catch (System.Exception e) when (e is System.NullReferenceException || e is System.Collections.Generic.KeyNotFoundException){ // An id missing from the catalogue, or a null item: the item doesnt exist!
                    replyToExecutor(chatBox, "This item doesnt exist! (/giveitem id amount)");
                }
                catch{
                    replyToExecutor(chatBox, "Invalid integer put for amount! (/giveitem id amount)");
                }
            }
            else{ // If its a string
                string newItemName = args[1].Replace("_", " "); // Simple_Bato_Wrench => Simple Bato Wrench
                try{
                    if (!InventoryUI.Instance.IsInventoryFull()){
                        foreach (InventoryCell cell in InventoryUI.Instance.cells){ // Search for the item
                            if (cell.currentItem == null){
                                // The catalogue is scanned case-insensitively and the first name
                                // match wins; with no match the cell stays empty, and the next
                                // empty cell repeats the same scan.
                                foreach (InventoryItem catalogueItem in ItemManager.Instance.allItems.Values){
                                    if (catalogueItem.name.ToLower() == newItemName.ToLower()){
                                        cell.currentItem = copyWithAmount(catalogueItem, int.Parse(args[2]));
                                        break;
                                    }
                                }
                                if (cell.currentItem != null){
                                    cell.UpdateCell();

                                    replyToExecutor(chatBox, "Sucessfully gave " + args[2] + " " + newItemName);
                                    // Returning instead of breaking keeps the not-found reply
                                    // after the loop from also being sent.
                                    return;
                                }
                            }
                            else{
                                if (cell.currentItem.name.ToLower() == newItemName.ToLower()){
                                    cell.currentItem.amount += int.Parse(args[2]);
                                    cell.UpdateCell();

                                    replyToExecutor(chatBox, "Sucessfully gave " + args[2] + " " + newItemName);
                                    return;
                                }
                            }
                        }
                        replyToExecutor(chatBox, "This item doesnt exist! (/giveitem Item_Name amount)");
                    }
                    else{
                        replyToExecutor(chatBox, "Your inventory is full!");
                    }
                }
                catch{
                    replyToExecutor(chatBox, "Invalid integer put for amount! (/giveitem Item_Name amount)");
                }
            }
        }

        private static void replyToExecutor(ChatBox chatBox, string message){
            chatBox.AppendMessage(-1, "<color=white> [ Give Items ]: " + message + "</color>", "");
        }

        /// <summary>
        /// MemberwiseClone is protected on object, so it is invoked through reflection; it makes a
        /// shallow copy, so reference-type fields stay shared with item and only amount differs.
        /// </summary>
        private static InventoryItem copyWithAmount(InventoryItem item, int amount){
            // Each cell gets its own copy, so the catalogue's item and other cells keep their amounts.
            InventoryItem copy = (InventoryItem)typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(item, null);
            copy.amount = amount;
            return copy;
        }

        [HarmonyPatch(typeof(PlayerStatus), "Update")]
        private static void Postfix(PlayerStatus __instance)
        {
        }
    }
}
