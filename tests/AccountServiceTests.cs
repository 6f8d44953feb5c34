/*
 * Integration tests that run AccountService over real HTTP against a local AccountServer. One
 * fixture instance starts the server for all tests of the class and stops it afterwards, so port
 * 8090 must be free. The expected counts and IDs depend on accounts.json in the test output
 * folder.
 */
using Solredex.CC.AppStaticHelper.WebServices;
using Solredex.CC.Stubs;
using System;
using System.Linq;
using Xunit;

namespace Solredex.CC.SearchContact.Tests
{
    /// <summary>
    ///     Starts the account server stand-in on the address that the module's settings default to.
    /// </summary>
    public sealed class AccountServerFixture : IDisposable
    {
        /// <summary>
        /// accounts.json and Blank.png must be copied next to the test binaries.
        /// </summary>
        private readonly AccountServer server = new AccountServer(AppContext.BaseDirectory);

        public AccountServerFixture()
        {
            server.Start("http://127.0.0.1:8090/");
        }

        public void Dispose()
        {
            // Closing the listener makes GetContext throw, which ends the server's background
            // loop.
            server.Stop();
        }
    }

    public class AccountServiceTests : IClassFixture<AccountServerFixture>
    {
        private readonly AccountService service = new AccountService();

        [Fact]
        public void SearchPagesTheAccountsThatMeetEveryCondition()
        {
            // The empty UserIdentity counts as no condition on the server, so only the province
            // filters.
            AccountInfoModel where = new AccountInfoModel() { UserIdentity = "", PersonArea = "广东省" };
            int total;

            // Pages are zero-based. With 11 matches and a page size of 9, page 0 has 9 accounts
            // and page 1 the remaining 2. Both calls set total to the full count.
            AccountInfoModel[] first = service.SearchRegisteredAccount(1, "token", where, where.UserIdentity, 0, 9, out total);
            AccountInfoModel[] second = service.SearchRegisteredAccount(1, "token", where, where.UserIdentity, 1, 9, out total);

            Assert.Equal(11, total);
            Assert.Equal(9, first.Length);
            // Relies on the server returning matches in the order of accounts.json.
            Assert.Equal(new long?[] { 10, 11 }, second.Select(a => a.AccountID));
            Assert.All(first.Concat(second), a => Assert.Equal("广东省", a.PersonArea));

            where = new AccountInfoModel() { UserIdentity = "", Sex = false, PersonArea = "广东省", PersonCity = "广州市" };
            // All conditions must hold together. Sex false is sent as JSON false and compared with
            // the account's value as text.
            AccountInfoModel[] men = service.SearchRegisteredAccount(1, "token", where, where.UserIdentity, 0, 9, out total);
            Assert.Equal(new long?[] { 1, 5, 11 }, men.Select(a => a.AccountID));
            Assert.Equal(3, total);

            // An empty condition object sends every field as null, so only the identity "lisi"
            // filters, and Single requires exactly one match.
            Assert.Equal("lisi", service.SearchRegisteredAccount(1, "token", new AccountInfoModel(), "lisi", 0, 9, out total).Single().UserIdentity);
        }

        [Fact]
        public void DetailsCarryTheImagePaths()
        {
            // The caller ID and token are sent, but the server does not check them for this call.
            AccountInfoModel account = service.GetAccountInfoByID(1, "token", 12);

            Assert.Equal("何一", account.RealName);
            Assert.True(account.Sex);
            Assert.Equal("http://127.0.0.1:8090/files/Avator12.png", account.AvatorPath);
            Assert.Equal("http://127.0.0.1:8090/files/Card12.png", account.CardPath);
            Assert.Equal("http://127.0.0.1:8090/files/Logo12.png", account.LogoPath);
            // An unknown ID gets a JSON null reply, which Post returns as null.
            Assert.Null(service.GetAccountInfoByID(1, "token", 99));
        }

        [Fact]
        public void AddFriendCardSucceedsOnceForTheSameFriend()
        {
            // The server keeps friend cards in memory for the fixture's lifetime, so the same pair
            // added a second time gets a non-zero code.
            Assert.Equal(0, service.AddFriendCard(2, "token", null, 13));
            Assert.NotEqual(0, service.AddFriendCard(2, "token", null, 13));
        }
    }
}
