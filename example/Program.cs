// The caller's part for the Lua helpers and the UniRx pieces: Lua chains settings on tweens and
// runs a coroutine a frame at a time; UniRx posts a body to a listener on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using DG.Tweening;
using MoonSharp.Interpreter;
using MoonSharp.ScriptHelper;
using UniRx;
using UnityEngine;

// Lua print goes to Debug.Log, so the OnComplete message below ends up there.
Script.DefaultOptions.DebugPrint = s => Debug.Log(s);
// These converters must be registered before the script runs: the Lua function becomes a
// TweenCallback, SetLoops(3) gets an int, and Append takes the proxy as a Tween.
ScriptHelper.RegisterTweenCallback();
ScriptHelper.RegisterNumberToInt();
ScriptHelper.RegisterDOTweenProxysToTween();
UserData.RegisterType<TweenProxy>();
UserData.RegisterType<TweenerProxy>();
UserData.RegisterType<SequenceProxy>();
UserData.RegisterType<Ease>();

var tweener = new Tweener();
var sequence = new Sequence();
var script = new Script();
script.Globals["tweener"] = new TweenerProxy(tweener);
script.Globals["sequence"] = new SequenceProxy(sequence);
script.Globals["Ease"] = UserData.CreateStatic<Ease>();
script.DoString(@"
    tweener:SetDelay(0.5):SetEase(Ease.OutQuad):SetLoops(3):SetId('move'):OnComplete(function() print('Lua OnComplete ran') end)
    sequence:Append(tweener):PrependInterval(1)");
Console.WriteLine("tweener: delay " + tweener.delay + ", ease " + tweener.easeType + ", loops " + tweener.loops + ", id " + tweener.id);
Console.WriteLine("sequence: interval " + sequence.prependedInterval + ", appended the tweener: " + (sequence.appended[0] == tweener));
tweener.onComplete();

Player.Load(typeof(MonoBehaviour));
// The first step prints at once, before any frame; frames 1 and 2 print steps 2 and 3, and frame 3
// ends the loop.
Player.screen.StartCoroutine(script.CreateCoroutine(script.DoString(@"
    return function()
        for step = 1, 3 do
            print('Lua coroutine step ' .. step)
            coroutine.yield()
        end
    end")));
for (int frame = 1; frame <= 3; frame++)
{
    Console.WriteLine("frame " + frame);
    Player.Frame();
}

// Port 0 lets the system pick a free port, which is stopped again so the HttpListener can take it.
var port = new TcpListener(IPAddress.Loopback, 0);
port.Start();
string url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
port.Stop();
var listener = new HttpListener();
listener.Prefixes.Add(url);
listener.Start();
_ = listener.GetContextAsync().ContinueWith(task =>
{
    var context = task.Result;
    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
    byte[] reply = Encoding.UTF8.GetBytes("the server got: " + body);
    context.Response.OutputStream.Write(reply, 0, reply.Length);
    context.Response.Close();
});

var request = WebRequest.Create(url);
request.Method = "POST";
var response = (HttpWebResponse)request.GetRequestStreamAsObservable()
    .SelectMany(stream =>
    {
        // Disposing the writer closes the request stream, ending the body before the response is
        // asked for.
        using (var writer = new StreamWriter(stream)) writer.Write("hello from UniRx");
        return request.GetResponseAsObservable();
    })
    .Wait();
Console.WriteLine("status " + (int)response.StatusCode + ", body: " + new StreamReader(response.GetResponseStream()).ReadToEnd());
listener.Stop();
