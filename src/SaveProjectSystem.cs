/*
 * Writes, reads and deletes one inventory slot's save file under Application.persistentDataPath,
 * named from main_inv.NEXT_IN_LINE; for example, 2 gives "/slot_2.sns". SaveInventory serializes
 * an InventoryData snapshot of the slot whose SLOT_ID equals NEXT_IN_LINE. LoadInventory
 * deserializes it through a binder that accepts only InventoryData. All three methods rebuild the
 * path from NEXT_IN_LINE, so it must hold the same value across the calls meant for one slot.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
public static class SaveProjectSystem
{
    /// <summary>
    /// Any type name in the stream other than InventoryData's full name throws a
    /// SerializationException, so Deserialize stops instead of building that type.
    /// </summary>
    private sealed class InventoryDataBinder : SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(InventoryData).FullName)
            {
                return typeof(InventoryData);
            }
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }

    public static void SaveInventory(Main_Inventory main_inv)
    {
        // SERIALIZE TO BINARY FORMAT - USE BinaryFormatter Class to SERIALIZE to FILE - ".sns" EXTENSION
        string path = Application.persistentDataPath + "/slot_" + main_inv.NEXT_IN_LINE + ".sns";
        BinaryFormatter formatter = new BinaryFormatter();

        // FileMode.Create truncates an existing file, so if no slot matches NEXT_IN_LINE the file
        // is left empty.
        FileStream stream = new FileStream(path, FileMode.Create);

        foreach (GameObject slot_obj in main_inv.slot_list)
        {
            if(slot_obj.GetComponent<Main_Slot>().SLOT_ID == main_inv.NEXT_IN_LINE)
            {
                InventoryData data = new InventoryData(slot_obj.GetComponent<Main_Slot>());

                formatter.Serialize(stream, data);
                break;
            }
        }
        stream.Close();
    }

    public static InventoryData LoadInventory(Main_Inventory main_inv)
    {
        string path = Application.persistentDataPath + "/slot_" + main_inv.NEXT_IN_LINE + ".sns";
            if (File.Exists(path))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new InventoryDataBinder();
                FileStream stream = new FileStream(path, FileMode.Open);
                try
                {
                    // "as" gives null if the result is not an InventoryData, and the finally block
                    // closes the stream even when Deserialize throws.
                    return formatter.Deserialize(stream) as InventoryData;
                }
                finally
                {
                    stream.Close();
                }
            }
            else
            {
                Debug.LogError("Save File Not Found!!! path: " + path);
                return null;
            }
    }

    public static void DeleteInventory(Main_Inventory main_inv)
    {
        string path = Application.persistentDataPath + "/slot_" + main_inv.NEXT_IN_LINE + ".sns";
            if (File.Exists(path))
            {
                File.Delete(path);
                // The inventory's own clean-up runs only when a file was actually found and
                // deleted.
                main_inv.DeleteSaveInventory();
            }
            else
            {
                Debug.LogError("CAN'T DELETE SAVE FILE - Not Found!!! path: " + path);
            }
    }
}
