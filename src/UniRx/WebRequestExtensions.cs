#if (NETFX_CORE && UNITY_WSA && !UNITY_EDITOR) || UNITY_METRO
#define UNITY_METRO_API
#endif

using System;
using System.IO;
using System.Net;
using System.Threading;

#if UNITY_METRO_API
using Windows.Storage;
#endif

namespace UniRx
{
    public static class WebRequestExtensions
    {
        static IObservable<TResult> AbortableDeferredAsyncRequest<TResult>(Func<AsyncCallback, object, IAsyncResult> begin, Func<IAsyncResult, TResult> end, WebRequest request)
        {
            // to get abort getstream & getresponseぽい何か(Unity向け)

            var observable = Observable.Create<TResult>(observer =>
            {
                var isCompleted = -1; // nonactive, aborted, recived

                var subscription = Observable.FromAsyncPattern<TResult>(begin, ar =>
                {
                    try
                    {
                        Interlocked.Increment(ref isCompleted);
                        return end(ar);
                    }
                    catch (WebException ex)
                    {
                        if (ex.Status == WebExceptionStatus.RequestCanceled)
                        {
                            return default(TResult); // aborted, ignore? must not publish anything.
                        }
                        throw;
                    }
                })().Subscribe(observer);

                return Disposable.Create(() =>
                {
                    if (Interlocked.Increment(ref isCompleted) == 0) // if not yet disposed...
                    {
                        subscription.Dispose();
                        request.Abort();
                    }
                });
            });
            return observable;
        }

        public static IObservable<WebResponse> GetResponseAsObservable(this WebRequest request)
        {
            return AbortableDeferredAsyncRequest(request.BeginGetResponse, request.EndGetResponse, request);
        }

        public static IObservable<Stream> GetRequestStreamAsObservable(this WebRequest request)
        {
            return AbortableDeferredAsyncRequest(request.BeginGetRequestStream, request.EndGetRequestStream, request);
        }
    }
}
