using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Three save slots, kept in one file under Application.persistentDataPath.
/// </summary>
public static class SaveLoad
{
    const int slotCount = 3;

    static List<Game> games;

    // Read from the file before its first use, so a save never overwrites slots it has not read.
    public static List<Game> savedGames
    {
        get
        {
            if (games == null)
                Load();
            return games;
        }
    }

    static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "savedGames.xml"); }
    }

    public static void Load()
    {
        games = new List<Game>();

        if (File.Exists(FilePath))
        {
            using (FileStream file = File.OpenRead(FilePath))
                games = (List<Game>)new XmlSerializer(typeof(List<Game>)).Deserialize(file);
        }

        // A slot never saved reads as a new game that doesn't exist yet.
        while (games.Count < slotCount)
            games.Add(new Game());
    }

    public static void SaveIndex(Game game, int index)
    {
        savedGames[index] = game;

        Directory.CreateDirectory(Application.persistentDataPath);
        using (FileStream file = File.Create(FilePath))
            new XmlSerializer(typeof(List<Game>)).Serialize(file, games);
    }
}
