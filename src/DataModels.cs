using System;
using System.Collections.Generic;

/// <summary>
/// A saved account: the panel's login answer, with the nickname given at login.
/// </summary>
[Serializable]
public class USERDATA
{
    public UserInfo user_info;
    public ServerInfo server_info;
}

[Serializable]
public class UserInfo
{
    public string username;
    public string password;
    public string nickName;
    /// <summary>
    /// Unix seconds, as the server sends it.
    /// </summary>
    public string exp_date;
    public int auth;
}

[Serializable]
public class ServerInfo
{
    public string url;
    public string port;
    public string server_protocol;
    public string time_now;
}

/// <summary>
/// One account's channel lists, as cached in USERCHANNELDATA.bin.
/// </summary>
[Serializable]
public class ServerAPIDATA
{
    public List<Categories> LiveCategories;
    public List<AvailableChannel> LiveChannels;
    public List<Categories> MovieCategories;
    public List<AvailableChannel_Stream> Movies;
    public List<Categories> SeriesCategories;
    public List<AvailableChannel_Stream> Series;
}

[Serializable]
public class Categories
{
    public string category_id;
    public string category_name;
}

/// <summary>
/// A live channel.
/// </summary>
[Serializable]
public class AvailableChannel
{
    public int stream_id;
    public string name;
    public string category_id;
}

/// <summary>
/// A movie or a series entry; a series is asked for by its series_id.
/// </summary>
[Serializable]
public class AvailableChannel_Stream : AvailableChannel
{
    public int series_id;
}

[Serializable]
public class Movie_INFO
{
    public Info info;
    public MovieData movie_data;
}

public enum TypeOfChannels
{
    Live,
    Movie,
    Series
}
