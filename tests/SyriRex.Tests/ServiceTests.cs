/*
 * Tests the backend service's retries against a small HTTP server that fails a set number of
 * calls, and the navigation service of a started phone. The navigation test checks what it reports
 * while navigating, and that popping to a page works only when that page is on the stack.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SyriRex.IoC;
using SyriRex.Services;
using SyriRex.Views;
using Xunit;

namespace SyriRex.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// A server on loopback that fails the first calls with 503, then answers 42.
        /// </summary>
        private static string FailingServer(int failures)
        {
            // A listener on port 0 gets a free port from the system; it is stopped at once so that
            // the HTTP listener can take the port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var address = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
            listener.Stop();
            var server = new HttpListener { Prefixes = { address } };
            server.Start();
            // Answers forever in the background: calls numbered below failures get 503, later
            // calls get 200, and every body is 42.
            _ = Task.Run(async () =>
            {
                for (var call = 0; ; call++)
                {
                    var context = await server.GetContextAsync();
                    context.Response.StatusCode = call < failures ? 503 : 200;
                    var body = Encoding.UTF8.GetBytes("42");
                    await context.Response.OutputStream.WriteAsync(body);
                    context.Response.Close();
                }
            });
            return address;
        }

        [Fact]
        public async Task AFailedCallIsRetriedAsOftenAsAskedAndThenFails()
        {
            // Two failures with two retries: the third call succeeds and returns 42.
            Assert.Equal(42, await new BackendService(FailingServer(2)).PostAsync<int, string>("route", "request", 2));
            // With one retry, both calls hit the two failures and the call fails.
            await Assert.ThrowsAsync<HttpRequestException>(() => new BackendService(FailingServer(2)).PostAsync<int, string>("route", "request", 1));
            // Without a retry count, a single 503 already fails the call.
            await Assert.ThrowsAsync<HttpRequestException>(() => new BackendService(FailingServer(1)).PostAsync("route", 1));
        }

        [Fact]
        public async Task NavigationReportsWhileItRunsAndPopsOnlyToAPageOnTheStack()
        {
            var phone = await Phone.Start();
            var navigation = AppContainer.Resolve<Interfaces.INavigation>();
            var reported = new List<bool>();
            // Records IsNavigating each time the navigation reports a change.
            navigation.SubscribeToIsChanged((sender, e) => reported.Add(navigation.IsNavigating));

            // MenuView is not on the stack, so PopTo returns null, yet it still reports a start
            // and an end, making the first true, false pair.
            Assert.Null(await navigation.PopTo<MenuView>());
            await navigation.PushAsync(new AppInfoView());

            Assert.Equal(new[] { true, false, true, false }, reported);
            Assert.Equal(2, phone.Page.Navigation.NavigationStack.Count);
            // PopTo returns the page it popped to and leaves only the domain choice on the stack.
            Assert.IsType<ChooseDomainView>(await navigation.PopTo<ChooseDomainView>());
            Assert.Single(phone.Page.Navigation.NavigationStack);
        }
    }
}
