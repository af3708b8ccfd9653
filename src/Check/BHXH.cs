/*
 * Looks up a card's record on the gateway whose base URL is the "Egw" application config. The
 * constructor stores the account and the officer's name and ID, then fetches a token at once.
 * checkThe stamps those officer fields onto the card, posts it with the token and credentials in
 * the query string, and returns the gateway's result. A "401" answer or an unreadable body fetches
 * a new token before retrying, and the shared token field is replaced for later calls as well.
 */
using System;
using Newtonsoft.Json;
using RestSharp;

namespace XMLBHYT.Check
{
    public class BHXH
    {
        public CL_accountBHXH account { get; set; }
        public CL_Token token { get; set; }
        public CL_Thongtinthe thongtinthe { get; set; }
        public string hoTenCb { get; set; }
        public string cccdCb { get; set; }

        public BHXH(string _username, string _password, string _hoTenCb, string _cccdCb) 
        {
            account = new CL_accountBHXH() { username = _username, password = _password };
            hoTenCb = _hoTenCb;
            cccdCb = _cccdCb;
            // A blocking network call; the token may come back null, which checkThe tolerates
            // through its null-conditional reads.
            token = getTocken();
        }
        public CL_Token getTocken()
        {
            var client = new RestClient();
            var request = new RestRequest($"{ApplicationConfigs.getApplicationConfig("Egw")}/api/token/take", Method.Post);
            request.AddHeader("Content-Type", "application/json");

            string json = JsonConvert.SerializeObject(account);

            request.AddStringBody(json, DataFormat.Json);
            RestResponse response = client.Execute(request);
            // No body (the gateway was not reached) yields no token, and a refused account a token
            // without APIKey; checkThe then sends none and retries.
            return response.Content == null ? null : JsonConvert.DeserializeObject<CL_Token>(response.Content);
        }
        public CL_KQNhanLichSuKCB2024 checkThe(CL_Thongtinthe _the,int solan=0) {
            // solan counts attempts: calls with 0, 1 and 2 each send one request, so at most three
            // requests go out before this local failure result with maKetQua "-1".
            if (solan == 3)
            {
                return new CL_KQNhanLichSuKCB2024 { maKetQua = "-1", ghiChu = "Không kiểm tra được thẻ" };
            }
            else
            {
                // Overwrites the caller's card object, so any officer fields it carried are
                // replaced.
                _the.hoTenCb = hoTenCb;
                _the.cccdCb = cccdCb;

                var client = new RestClient();
                var request = new RestRequest($"{ApplicationConfigs.getApplicationConfig("Egw")}/api/egw/KQNhanLichSuKCB2024?token=" + token?.APIKey?.access_token + "&id_token=" + token?.APIKey?.id_token + "&username=" + account.username + "&password=" + account.password, Method.Post);
                request.AddHeader("Content-Type", "application/json");

                string json = JsonConvert.SerializeObject(_the);

                request.AddStringBody(json, DataFormat.Json);
                RestResponse response = client.Execute(request);
                if (response.Content != null)
                {

                    CL_KQNhanLichSuKCB2024 rs = JsonConvert.DeserializeObject<CL_KQNhanLichSuKCB2024>(response.Content);
                    if(rs!=null)
                    switch (rs.maKetQua) {
                        case "401":
                            token = getTocken();
                            return checkThe(_the, solan+1);
                        default: return rs;
                    }
                    else
                    {
                        token = getTocken();
                        return checkThe(_the, solan + 1);
                    }
                }
                else
                {
                    // An empty response retries with the current token unchanged.
                    return checkThe(_the, solan + 1);
                }
            }
        }
    }
}
