/*
 * Saves and loads two binary-serialized dictionaries in the app's persistent data folder. One maps
 * account keys to USERDATA; the other maps usernames to ServerAPIDATA channel data. Every save
 * rewrites its whole file, so callers load the dictionary, change it and save it back, as
 * GameController does on logout and delete. When a file is absent, the readers return an empty
 * dictionary, or null for the single-user lookup.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class DataHandler : MonoBehaviour
{
    public static void SaveUsersdata(Dictionary<string, USERDATA> usersData)
    {
        string root_path = Application.persistentDataPath + "/";
        string path = Path.Combine(root_path, "USERDATA.bin");

        // FileMode.Create truncates any existing file, so the passed dictionary replaces
        // everything stored before.
        using (Stream stream = File.Open(path, FileMode.Create))
        {
            BinaryFormatter bformatter = new BinaryFormatter();
            bformatter.Serialize(stream, usersData);

        }
    }

    public static Dictionary<string, USERDATA> GetUsersdata()
    {
        // Starting empty means a missing file yields an empty dictionary rather than null;
        // GameController checks Count on it to decide whether any account is saved.
        Dictionary<string, USERDATA> Output = new Dictionary<string, USERDATA>();
        if (File.Exists(Application.persistentDataPath + "/USERDATA.bin"))
        {
            string root_path = Application.persistentDataPath + "/";
            string path = Path.Combine(root_path, "USERDATA.bin");

            using (Stream stream = File.Open(path, FileMode.Open))
            {
                BinaryFormatter bformatter = new BinaryFormatter();
                Output = (Dictionary<string, USERDATA>)bformatter.Deserialize(stream);
                return Output;
            }
        }
        else
        {
            return Output;
        }
    }

    //SAVING THE CHANNEL INFORMATION

    public static void SaveUsers_ChannelInfo(Dictionary<string, ServerAPIDATA> channelInfo)
    {
        // No trailing slash is added here while the readers add one; Path.Combine resolves both to
        // the same file.
        string root_path = Application.persistentDataPath;
        string path = Path.Combine(root_path, "USERCHANNELDATA.bin");

        using (Stream stream = File.Open(path, FileMode.Create))
        {
            BinaryFormatter bformatter = new BinaryFormatter();
            bformatter.Serialize(stream, channelInfo);

        }
    }

    /// <summary>
    /// Deserializes the whole channel file but returns only the entry for username. TryGetValue
    /// leaves data null for an unknown name, so null means either no file or no entry for that
    /// user.
    /// </summary>
    public static ServerAPIDATA GetChannelInfo(string username)
    {
        Dictionary<string, ServerAPIDATA> Output = new Dictionary<string, ServerAPIDATA>();
        if (File.Exists(Application.persistentDataPath + "/USERCHANNELDATA.bin"))
        {
            string root_path = Application.persistentDataPath + "/";
            string path = Path.Combine(root_path, "USERCHANNELDATA.bin");

            using (Stream stream = File.Open(path, FileMode.Open))
            {
                BinaryFormatter bformatter = new BinaryFormatter();
                Output = (Dictionary<string, ServerAPIDATA>)bformatter.Deserialize(stream);

                ServerAPIDATA data = null;
                Output.TryGetValue(username, out data);
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the full username-to-channel map, empty without a file. To add one user, start from
    /// this map before calling SaveUsers_ChannelInfo, so other users' entries survive the
    /// truncating save.
    /// </summary>
    public static Dictionary<string, ServerAPIDATA> GetChannelInfo()
    {
        Dictionary<string, ServerAPIDATA> Output = new Dictionary<string, ServerAPIDATA>();
        if (File.Exists(Application.persistentDataPath + "/USERCHANNELDATA.bin"))
        {
            string root_path = Application.persistentDataPath + "/";
            string path = Path.Combine(root_path, "USERCHANNELDATA.bin");

            using (Stream stream = File.Open(path, FileMode.Open))
            {
                BinaryFormatter bformatter = new BinaryFormatter();
                Output = (Dictionary<string, ServerAPIDATA>)bformatter.Deserialize(stream);
                return Output;
            }
        }
        return Output;
    }
}
