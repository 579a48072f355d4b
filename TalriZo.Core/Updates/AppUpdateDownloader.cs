/*
 * Downloads an update's installer into a fixed folder under the temp directory and reports
 * progress as a stream of Result values. The stream first emits a zero-progress result, then one
 * result per WebClient progress event, and finally a complete result carrying the saved path
 * before completing. Cancellation or a download error ends it with OnError instead.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Reactive.Linq;

namespace TalriZo.Updates
{
    public class AppUpdateDownloader
    {
        public IObservable<Result> Download(AppUpdate appUpdate)
        {
            if (appUpdate == null) throw new ArgumentNullException("appUpdate");

            return Observable
                .Create<Result>(observer =>
                {
                    var client = new WebClient();
                    var uri = new Uri(appUpdate.UpdateUrl);
                    // This runs inside Create, so a setup file name that escapes the download
                    // folder throws when the stream is subscribed, before any request starts.
                    var downloadPath = CreateDownloadPath(appUpdate);

                    client.DownloadProgressChanged += (sender, args) => OnProgress(observer, args);
                    client.DownloadFileCompleted += (sender, args) => OnCompleted(args, observer, downloadPath);
                    client.DownloadFileAsync(uri, downloadPath);

                    // Returning the client makes unsubscribing dispose it.
                    return client;
                })
                .StartWith(Result.InProgress(0, 0, 0));
        }

        private static void OnProgress(IObserver<Result> observer, DownloadProgressChangedEventArgs args)
        {
            if (observer == null) throw new ArgumentNullException("observer");
            if (args == null) throw new ArgumentNullException("args");

            observer.OnNext(Result.InProgress(args.ProgressPercentage, args.BytesReceived, args.TotalBytesToReceive));
        }

        private static void OnCompleted(AsyncCompletedEventArgs args, IObserver<Result> observer, string downloadPath)
        {
            // Cancellation is checked before Error, and both end the stream without emitting a
            // complete result.
            if (args.Cancelled)
            {
                observer.OnError(new Exception("Download canceled"));
                return;
            }

            if (args.Error != null)
            {
                observer.OnError(args.Error);
                return;
            }

            observer.OnNext(Result.Complete(downloadPath));
            observer.OnCompleted();
        }

        private static string CreateDownloadPath(AppUpdate appUpdate)
        {
            var folderPath = Path.GetFullPath(Path.Combine(Path.GetTempPath(), "obnedor"));
            var filePath = Path.GetFullPath(Path.Combine(folderPath, appUpdate.SetupFileName));

            // Example: a name of ..\x.exe resolves outside the folder and is rejected. Appending
            // the separator also rejects a sibling folder whose name merely begins with the same
            // text.
            if (!filePath.StartsWith(folderPath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("The setup file name must refer to a file inside the download folder.");
            }

            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            return filePath;
        }

        public class Result
        {
            public int Progress { get; }
            public string FileName { get; }
            public long BytesReceived { get; }
            public long BytesToReceive { get; }
            /// <summary>
            /// Only Complete sets a file name, so this is true only for the final result.
            /// </summary>
            public bool IsComplete => !string.IsNullOrWhiteSpace(FileName);

            private Result(int progress, string fileName, long bytesReceived, long bytesToReceive)
            {
                Progress = progress;
                FileName = fileName;
                BytesReceived = bytesReceived;
                BytesToReceive = bytesToReceive;
            }

            public static Result InProgress(int progress, long bytesReceived, long bytesToReceive)
            {
                return new Result(progress, null, bytesReceived, bytesToReceive);
            }

            public static Result Complete(string fileName)
            {
                if (string.IsNullOrWhiteSpace(fileName))
                    throw new ArgumentException("Value cannot be null or whitespace.", "fileName");
                // The final result reports 100 percent with byte counts of zero, so byte counts
                // are meaningful only on in-progress results.
                return new Result(100, fileName, 0, 0);
            }
        }
    }
}
