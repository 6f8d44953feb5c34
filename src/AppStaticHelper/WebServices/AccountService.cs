/*
 * Calls the account web service synchronously. Each public method packs its arguments into an
 * anonymous object. Post serializes that object to JSON and sends it to the method name resolved
 * against the AccountServiceUrl setting. It then deserializes the reply into the return type. All
 * instances share one static HttpClient.
 */
using Solredex.CC.SearchContact.Properties;
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace Solredex.CC.AppStaticHelper.WebServices
{
    /// <summary>
    ///     账户 Web 服务的客户端：每个方法 POST 一个 JSON 请求到服务地址下同名的路径
    /// </summary>
    public class AccountService
    {
        private static readonly HttpClient client = new HttpClient();

        public AccountInfoModel GetAccountInfoByID(long accountID, string token, long friendID)
        {
            // The anonymous object's member names become the JSON keys as written, for example
            // "accountID" and "friendID".
            return Post<AccountInfoModel>("GetAccountInfoByID", new { accountID, token, friendID });
        }

        public AccountInfoModel[] SearchRegisteredAccount(long accountID, string token, AccountInfoModel searchWhere, string userIdentity, int pageIndex, int pageSize, out int total)
        {
            // The reply wraps the page of accounts together with the total, and both are taken
            // from the same response.
            SearchResult result = Post<SearchResult>("SearchRegisteredAccount", new { accountID, token, searchWhere, userIdentity, pageIndex, pageSize });
            total = result.Total;
            return result.Accounts;
        }

        public int AddFriendCard(long accountID, string token, string remark, long friendID)
        {
            return Post<int>("AddFriendCard", new { accountID, token, remark, friendID });
        }

        private static T Post<T>(string method, object request)
        {
            Uri address = new Uri(new Uri(Settings.Default.AccountServiceUrl), method);
            HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, address)
            {
                Content = new StringContent(JsonSerializer.Serialize(request), Encoding.UTF8, "application/json")
            };
            // Send is synchronous and blocks the calling thread until the reply arrives.
            using (HttpResponseMessage response = client.Send(message))
            {
                // Any status code outside 2xx throws HttpRequestException here.
                response.EnsureSuccessStatusCode();
                // A JSON null body gives null for reference types. This is how GetAccountInfoByID
                // returns null for an unknown account.
                return JsonSerializer.Deserialize<T>(response.Content.ReadAsStream());
            }
        }

        private class SearchResult
        {
            public int Total { get; set; }
            public AccountInfoModel[] Accounts { get; set; }
        }
    }
}
