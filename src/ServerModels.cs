/*
 * Serializable data classes for server data about movies, series, seasons and episodes, including
 * per-stream video and audio details. Their public fields are the serialized members, so under
 * name-based serializers renaming a field changes the key it maps to. Several values that look
 * numeric are kept as strings and must be parsed before any arithmetic. Unity's built-in
 * serializer skips Dictionary and object fields such as SeriesInfo.episodes and
 * MovieData.custom_sid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each int holds one disposition value for a video stream; the same set of names appears in
/// Disposition2 and, with default added, in Disposition_1 and Disposition_2.
/// </summary>
[Serializable]
public class Disposition
{
    public int dub;
    public int original;
    public int comment;
    public int lyrics;
    public int karaoke;
    public int forced;
    public int hearing_impaired;
    public int visual_impaired;
    public int clean_effects;
    public int attached_pic;
    public int timed_thumbnails;
}

[Serializable]
public class Tags
{
    public string language;
    public string handler_name;
}

/// <summary>
/// Describes one video stream. Sizes and counts such as width, height and refs are ints, while
/// rates, times, duration and bit_rate are strings.
/// </summary>
[Serializable]
public class Video
{
    public int index;
    public string codec_name;
    public string codec_long_name;
    public string profile;
    public string codec_type;
    public string codec_time_base;
    public string codec_tag_string;
    public string codec_tag;
    public int width;
    public int height;
    public int coded_width;
    public int coded_height;
    public int has_b_frames;
    public string sample_aspect_ratio;
    public string display_aspect_ratio;
    public string pix_fmt;
    public int level;
    public string color_range;
    public string color_space;
    public string color_transfer;
    public string color_primaries;
    public string chroma_location;
    public int refs;
    public string is_avc;
    public string nal_length_size;
    public string r_frame_rate;
    public string avg_frame_rate;
    public string time_base;
    public int start_pts;
    public string start_time;
    /// <summary>
    /// duration_ts is an int count, while duration beside it is a string.
    /// </summary>
    public int duration_ts;
    public string duration;
    public string bit_rate;
    public string bits_per_raw_sample;
    public string nb_frames;
    public Disposition disposition;
    public Tags tags;
}

[Serializable]
public class Disposition2
{
    public int dub;
    public int original;
    public int comment;
    public int lyrics;
    public int karaoke;
    public int forced;
    public int hearing_impaired;
    public int visual_impaired;
    public int clean_effects;
    public int attached_pic;
    public int timed_thumbnails;
}

[Serializable]
public class Tags2
{
    public string language;
    public string handler_name;
}

/// <summary>
/// Audio counterpart of Video, with the same mix of int counts and string rates and times.
/// </summary>
[Serializable]
public class Audio
{
    public int index;
    public string codec_name;
    public string codec_long_name;
    public string profile;
    public string codec_type;
    public string codec_time_base;
    public string codec_tag_string;
    public string codec_tag;
    public string sample_fmt;
    public string sample_rate;
    /// <summary>
    /// channels is a count; channel_layout holds its text form.
    /// </summary>
    public int channels;
    public string channel_layout;
    public int bits_per_sample;
    public string r_frame_rate;
    public string avg_frame_rate;
    public string time_base;
    public int start_pts;
    public string start_time;
    public int duration_ts;
    public string duration;
    public string bit_rate;
    public string max_bit_rate;
    public string nb_frames;
    public Disposition2 disposition;
    public Tags2 tags;
}

/// <summary>
/// Detailed movie information. rating is a string here, while Infos uses a double; duration_secs
/// and episode_run_time are ints, unlike the string episode_run_time in EpisodeInfo.
/// </summary>
[Serializable]
public class Info
{
    public string director;
    public string plot;
    public string cast;
    public string rating;
    public string releasedate;
    public string movie_image;
    public string genre;
    public int duration_secs;
    public Video video;
    public Audio audio;
    public int bitrate;
    public string kinopoisk_url;
    public string name;
    public string o_name;
    public string cover_big;
    public string actors;
    public string description;
    public string age;
    public string rating_mpaa;
    public int rating_kinopoisk;
    public int rating_count_kinopoisk;
    public string country;
    public int episode_run_time;
    public string youtube_trailer;
    /// <summary>
    /// Holds several backdrop paths as strings; it may be empty.
    /// </summary>
    public List<string> backdrop_path;
    public int tmdb_id;
}

/// <summary>
/// One movie entry. stream_id is an int, while category_id is a string, so comparing it with
/// another id needs matching types.
/// </summary>
[Serializable]
public class MovieData
{
    public int stream_id;
    public string name;
    public string added;
    public string category_id;
    public string container_extension;
    /// <summary>
    /// Typed as object, so any value is accepted and callers must check its type before using it.
    /// </summary>
    public object custom_sid;
    public string direct_source;
}


/// <summary>
/// One season of a series, with an int season_number and episode_count.
/// </summary>
[Serializable]
public class Season
{
    public string air_date;
    public int episode_count;
    public int id;
    public string name;
    public string overview;
    public int season_number;
    public string cover;
    public string cover_big;
}

/// <summary>
/// Series-level information. rating_5based is an int while rating is a string.
/// </summary>
[Serializable]
public class EpisodeInfo
{
    public string name;
    public string cover;
    public string plot;
    public string cast;
    public string director;
    public string genre;
    public string releaseDate;
    public string last_modified;
    public string rating;
    public int rating_5based;
    public List<string> backdrop_path;
    public string youtube_trailer;
    public string  episode_run_time;
    public string category_id;
}

[Serializable]
public class Disposition_1
{
    /// <summary>
    /// The @ prefix lets the field be named default, which is a C# keyword; the serialized name
    /// stays "default".
    /// </summary>
    public int @default;
    public int dub;
    public int original;
    public int comment;
    public int lyrics;
    public int karaoke;
    public int forced;
    public int hearing_impaired;
    public int visual_impaired;
    public int clean_effects;
    public int attached_pic;
    public int timed_thumbnails;
}

/// <summary>
/// Holds only a DURATION string.
/// </summary>
[Serializable]
public class Tags_1
{
    public string DURATION;
}

/// <summary>
/// Video stream details for an episode, with quarter_sample and divx_packed in place of the color
/// fields of Video.
/// </summary>
[Serializable]
public class Video_1
{
    public int index;
    public string codec_name;
    public string codec_long_name;
    public string profile;
    public string codec_type;
    public string codec_time_base;
    public string codec_tag_string;
    public string codec_tag;
    public int width;
    public int height;
    public int coded_width;
    public int coded_height;
    public int has_b_frames;
    public string sample_aspect_ratio;
    public string display_aspect_ratio;
    public string pix_fmt;
    public int level;
    public string chroma_location;
    public int refs;
    public string quarter_sample;
    public string divx_packed;
    public string r_frame_rate;
    public string avg_frame_rate;
    public string time_base;
    public int start_pts;
    public string start_time;
    public Disposition_1 disposition;
    public Tags tags;
}

[Serializable]
public class Disposition_2
{
    public int @default;
    public int dub;
    public int original;
    public int comment;
    public int lyrics;
    public int karaoke;
    public int forced;
    public int hearing_impaired;
    public int visual_impaired;
    public int clean_effects;
    public int attached_pic;
    public int timed_thumbnails;
}

[Serializable]
public class Tags_2
{
    public string DURATION;
}

/// <summary>
/// Audio stream details for an episode; unlike Audio it has no profile, duration or max_bit_rate.
/// </summary>
[Serializable]
public class Audio_1
{
    public int index;
    public string codec_name;
    public string codec_long_name;
    public string codec_type;
    public string codec_time_base;
    public string codec_tag_string;
    public string codec_tag;
    public string sample_fmt;
    public string sample_rate;
    public int channels;
    public string channel_layout;
    public int bits_per_sample;
    public string r_frame_rate;
    public string avg_frame_rate;
    public string time_base;
    public int start_pts;
    public string start_time;
    public string bit_rate;
    public Disposition_2 disposition;
    public Tags_2 tags;
}

/// <summary>
/// One episode. id is a string, while episode_num and season are ints.
/// </summary>
[Serializable]
public class Episode
{
    public string id;
    public int episode_num;
    public string title;
    public string container_extension;
    public Infos info;
    public string custom_sid;
    public string added;
    public int season;
    public string direct_source;
}

/// <summary>
/// Per-episode details; duration_secs is an int and duration is a string, so both forms of the
/// length are kept.
/// </summary>
[Serializable]
public class Infos
{
    public string movie_image;
    public string plot;
    public string releasedate;
    public double rating;
    public string name;
    public int duration_secs;
    public string duration;
    public int bitrate;
}

[Serializable]
public class SeriesInfo
{
    /// <summary>
    /// A newly constructed SeriesInfo starts with an empty, non-null map of string keys to Episode
    /// arrays.
    /// </summary>
    public Dictionary<string, Episode[]> episodes = new Dictionary<string, Episode[]>();
}
