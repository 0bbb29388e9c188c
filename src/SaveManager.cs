/*
 * Keeps the hearts count, the first-launch flag and the positions of saved objects in one file
 * under Application.persistentDataPath. Awake loads it into GameManager.Instance and into a list
 * of Saver records; Store updates or adds a record and rewrites the whole file, and Restore moves
 * an object to its recorded x and y. Every save writes all records again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

namespace Zalmera
{
    /// <summary>
    /// Singleton that writes the Save to a file with Utils.Serialize and reads it back in Awake, so
    /// the hearts, the first launch and the places of objects with a SaveObject outlast a restart.
    /// GameManager must wake before it.
    /// </summary>
    public class SaveManager : MonoBehaviour
    {
        public static SaveManager Instance;

        public string fileName = "game.save";

        private List<Saver> savers = new List<Saver>();

        string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, fileName); }
        }

        void Awake()
        {
            Instance = this;
            LoadGame();
        }

        void LoadGame()
        {
            // With no file, as on a first launch, the defaults stay and the list stays empty.
            if (!File.Exists(FilePath))
                return;

            Save save = Utils.Deserialize<Save>(File.ReadAllText(FilePath));

            GameManager.Instance.HeartsCollected = save.intDictionary["hearts"];
            GameManager.Instance.FirstLaunchDone = save.boolDictionary["firstLaunchDone"];

            foreach (int id in Utils.ConvertStringToIntList(save.stringDictionary["objects"]))
            {
                // Each ID in the objects string names its own pair of float keys: ID 2 reads x2
                // and y2.
                savers.Add(new Saver { ID = id, x = save.floatDictionary["x" + id], y = save.floatDictionary["y" + id] });
            }
        }

        public void SaveGame()
        {
            Save save = new Save();
            save.intDictionary["hearts"] = GameManager.Instance.HeartsCollected;
            save.boolDictionary["firstLaunchDone"] = GameManager.Instance.FirstLaunchDone;

            List<int> ids = new List<int>();
            foreach (Saver s in savers)
            {
                ids.Add(s.ID);
                save.floatDictionary["x" + s.ID] = s.x;
                save.floatDictionary["y" + s.ID] = s.y;
            }
            save.stringDictionary["objects"] = Utils.ConvertIntListToString(ids);

            // Creates the folder if it is absent; it has no effect when the folder already exists.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, Utils.Serialize(save));
        }

        public void Store(SaveObject obj)
        {
            if (!Utils.SaverContainsIndex(savers, obj.ID))
            {
                savers.Add(new Saver { ID = obj.ID });
            }

            Saver saver = savers.Find(s => s.ID == obj.ID);
            saver.x = obj.transform.position.x;
            saver.y = obj.transform.position.y;

            SaveGame();
        }

        public void Restore(SaveObject obj)
        {
            if (!Utils.SaverContainsIndex(savers, obj.ID))
                return;

            Saver saver = savers.Find(s => s.ID == obj.ID);
            // z is kept from the object, since only x and y are saved.
            obj.transform.position = new Vector3(saver.x, saver.y, obj.transform.position.z);
        }
    }
}
