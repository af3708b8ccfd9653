/*
 * Fetches a URL with a GET and deserializes it with System.Text.Json. Gethtml returns the body on
 * 200 and otherwise the status code's name, such as "NotFound"; query then fails to parse that
 * text and returns false with dataReturn set to default.
 */
using System.Net;
using System.Text.Json;
using RestSharp;

namespace XMLBHYT.Resources
{
    public class Api115
    {
        public static string Gethtml(string httprequest)
        {
            var client = new RestClient();
            var request = new RestRequest(httprequest, Method.Get);
            RestResponse response = client.Execute(request);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return response.Content;
            }
            else return response.StatusCode.ToString();
        }

        public static bool query<T>(string httprequest, out T dataReturn)
        {
            string html = Gethtml(httprequest);
            try
            {
                dataReturn = JsonSerializer.Deserialize<T>(html);
                return true;
            }
            catch
            {
                dataReturn = default(T);
                return false;
            }
        }
    }
}
