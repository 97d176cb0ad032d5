// Stand-in for the IPTV panel server: answers player_api.php on 127.0.0.1, on the port given as its
// argument, from the accounts and lists of panel.json beside it.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

string port = args[0];
var data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "panel.json")));
var listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Start();
Console.WriteLine("listening on 127.0.0.1:" + port);
while (true)
{
    HttpListenerContext context = listener.GetContext();
    JToken answer = context.Request.Url.AbsolutePath == "/player_api.php" ? Answer(context.Request.QueryString) : null;
    context.Response.StatusCode = answer == null ? 404 : 200;
    context.Response.ContentType = "application/json";
    byte[] body = Encoding.UTF8.GetBytes(answer?.ToString() ?? "");
    context.Response.OutputStream.Write(body);
    context.Response.Close();
}

JToken Answer(NameValueCollection query)
{
    var user = data["users"].FirstOrDefault(u => (string)u["username"] == query["username"] && (string)u["password"] == query["password"]);
    if (user == null) return new JObject { ["user_info"] = new JObject { ["auth"] = 0 } };
    switch (query["action"])
    {
        case null:
            var userInfo = (JObject)user.DeepClone();
            userInfo["auth"] = 1;
            return new JObject
            {
                ["user_info"] = userInfo,
                ["server_info"] = new JObject
                {
                    ["url"] = "127.0.0.1",
                    ["port"] = port,
                    ["server_protocol"] = "http",
                    ["time_now"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                }
            };
        case "get_vod_info":
            return new JObject
            {
                ["info"] = data["vod_info"][query["vod_id"]],
                ["movie_data"] = data["get_vod_streams"].FirstOrDefault(m => (string)m["stream_id"] == query["vod_id"])
            };
        case "get_series_info":
            return new JObject { ["episodes"] = data["episodes"][query["series_id"]] };
        default:
            return data[query["action"]] as JArray ?? new JArray();
    }
}
