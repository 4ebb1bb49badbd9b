// Stand-in for Unity's WWW: fetches a file:// URL or a local path from disk, http(s) through HttpClient.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> task;

        public WWW(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == "http" || uri.Scheme == "https")) task = client.GetByteArrayAsync(uri);
            else
            {
                string path = uri != null && uri.IsFile ? uri.LocalPath : url;
                // The file is read at once in the constructor, while Unity's WWW loads it in the
                // background.
                try { task = Task.FromResult(File.ReadAllBytes(path)); }
                catch (Exception e) { task = Task.FromException<byte[]>(e); }
            }
        }
        public override bool keepWaiting { get { return !task.IsCompleted; } }
        public string error
        {
            get
            {
                if (!task.IsCompleted || task.Status == TaskStatus.RanToCompletion) return null;
                Exception e = task.Exception != null ? task.Exception.GetBaseException() : null;
                return e != null ? e.Message : "cancelled";
            }
        }
        public byte[] bytes { get { return task.Status == TaskStatus.RanToCompletion ? task.Result : new byte[0]; } }
    }
}
