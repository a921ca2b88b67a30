/*
 * Checks UniRx's web-request observables against an HttpListener on a free loopback port, which
 * each test instance opens in its constructor and closes in Dispose. Answer serves one request in
 * the background with the chosen status, so a test starts it before making its request. The tests
 * cover a response followed by completion, an error status arriving as OnError, unsubscribing
 * before the answer, a body written through the request stream, and the current-thread scheduler's
 * queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UniRx;
using Xunit;

public class UniRxTests : IDisposable
{
    readonly HttpListener server = new HttpListener();
    readonly string url;

    public UniRxTests()
    {
        // Port 0 lets the system choose a free port, and the probe is stopped so that HttpListener
        // can bind that port.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
        port.Stop();
        server.Prefixes.Add(url);
        server.Start();
    }

    public void Dispose() { server.Close(); }

    /// <summary>
    /// Answers one request with the status, and gives the body that it got.
    /// </summary>
    Task<string> Answer(HttpStatusCode status)
    {
        return server.GetContextAsync().ContinueWith(task =>
        {
            var context = task.Result;
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            context.Response.StatusCode = (int)status;
            // Sends "reply" and closes the response without blocking.
            context.Response.Close(Encoding.UTF8.GetBytes("reply"), false);
            return body;
        });
    }

    [Fact]
    public void AResponseArrivesAndCompletes()
    {
        // The server task isn't awaited; Wait on the client side blocks until the response comes
        // back.
        Answer(HttpStatusCode.OK);
        // Materialize and ToArray collect every notification, so the test sees exactly one value
        // followed by completion.
        var notifications = WebRequest.Create(url).GetResponseAsObservable().Materialize().ToArray().Wait();
        Assert.Equal(2, notifications.Length);
        Assert.Equal(HttpStatusCode.OK, ((HttpWebResponse)notifications[0].Value).StatusCode);
        Assert.Equal(NotificationKind.OnCompleted, notifications[1].Kind);
    }

    [Fact]
    public void AnErrorStatusArrivesAsOnError()
    {
        Answer(HttpStatusCode.InternalServerError);
        // An error status surfaces as a WebException passed through OnError, and Wait rethrows it;
        // the exception still carries the response and its status.
        var error = Assert.Throws<WebException>(() => WebRequest.Create(url).GetResponseAsObservable().Wait());
        Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)error.Response).StatusCode);
    }

    [Fact]
    public void DisposingBeforeTheAnswerAbortsAndPublishesNothing()
    {
        var request = new NotingRequest(url);
        var published = new List<string>();
        var subscription = request.GetResponseAsObservable().Subscribe(r => published.Add("next"), e => published.Add("error"), () => published.Add("completed"));
        // GetContext blocks until the request arrives, so the dispose below happens while the
        // request is still in flight.
        var context = server.GetContext();
        subscription.Dispose();
        Assert.True(request.aborted);
        // The reply is sent only after disposal, and the sleep gives any late callback time to
        // publish.
        context.Response.Close(Encoding.UTF8.GetBytes("too late"), false);
        Thread.Sleep(200);
        Assert.Empty(published);
    }

    /// <summary>
    /// A request to the listener that notes whether it was aborted.
    /// </summary>
    class NotingRequest : WebRequest
    {
        readonly WebRequest inner;
        public bool aborted;

        /// <summary>
        /// Begin and EndGetResponse go to a real request, so the call does reach the listener.
        /// </summary>
        public NotingRequest(string url) { inner = Create(url); }

        public override IAsyncResult BeginGetResponse(AsyncCallback callback, object state) { return inner.BeginGetResponse(callback, state); }

        public override WebResponse EndGetResponse(IAsyncResult asyncResult) { return inner.EndGetResponse(asyncResult); }

        public override void Abort()
        {
            aborted = true;
            inner.Abort();
        }
    }

    [Fact]
    public async Task ABodyWrittenThroughTheRequestStreamReachesTheServer()
    {
        // Started first; its task yields the body that the server read.
        var served = Answer(HttpStatusCode.OK);
        var request = WebRequest.Create(url);
        request.Method = "POST";
        request.GetRequestStreamAsObservable()
            .SelectMany(stream =>
            {
                // Disposing the writer closes the request stream, which completes the body before
                // the response is requested.
                using (var writer = new StreamWriter(stream)) writer.Write("the body");
                return request.GetResponseAsObservable();
            })
            .Wait();
        Assert.Equal("the body", await served);
    }

    [Fact]
    public void AQueuedActionDisposedBeforeItsTurnNeverRuns()
    {
        bool ran = false;
        // While the outer action runs, the inner Schedule only queues behind it, and disposing it
        // removes it before its turn, so ran is still false when this call returns.
        Scheduler.CurrentThread.Schedule(() =>
        {
            var queued = Scheduler.CurrentThread.Schedule(() => ran = true);
            queued.Dispose();
        });
        Assert.False(ran);
    }
}
