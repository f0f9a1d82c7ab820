/*
 * Polls an HTTP endpoint to decide whether an update is available and reports the outcome in an
 * UpdateResult, where status is 1 for an update, -1 for none, and 0 for a failure or an early
 * exit. UpdateCheckHeader compares the first line of the response with a known header string.
 * UpdateCheck collects every line of a body that may be gzip- or deflate-compressed. Both methods
 * first connect through a WebProxy with no address, and a retry sets Redo so the request keeps its
 * default proxy instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;


namespace MetroFramework.Demo
{
    class update
    {

        /// <summary>
        /// Only a WebException that is not a protocol error gets one retry, with Redo true; any
        /// other exception type propagates to the caller.
        /// </summary>
        public static UpdateResult UpdateCheckHeader(string updateUrl, string updateHeader, bool Redo = false)
        {
            UpdateResult returnresult = new UpdateResult();
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(updateUrl);
                request.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);

                // A WebProxy with no address bypasses the system proxy; on the retry the request
                // keeps its default proxy setting.
                if (!Redo)
                {
                    request.Proxy = new WebProxy();
                }

                request.UserAgent = "Mozilla/5.0 (Windows NT 5.1; rv:37.0) Gecko/20100101 Firefox/37.0";
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader sr = new StreamReader(response.GetResponseStream());
                string latestRevision = sr.ReadLine();

                // Any difference counts as an update. An empty body gives a null line, which
                // compares unequal, so the result is status 1.
                if (String.Compare(latestRevision, updateHeader) == 0)
                {
                    returnresult.status = -1;
                }
                else
                {
                    returnresult.status = 1;
                }
                response.Close();
            }
            catch (WebException ex)
            {
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = ex.Response as HttpWebResponse;
                    // A 404 counts as an update being available; other protocol errors leave
                    // status at its default of 0 with the error's message.
                    if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                    {
                        returnresult.status = 1;
                    }
                    else
                    {
                        returnresult.message = ex.Message;
                    }
                    if (response != null) response.Close();
                }
                else
                {

                    // Failures such as timeouts or name resolution errors retry once through the
                    // default proxy; a second failure yields status 0 with the message.
                    if (!Redo)
                    {
                        returnresult = UpdateCheckHeader(updateUrl, updateHeader, true);
                    }
                    else
                    {
                        returnresult.status = 0;
                        returnresult.message = ex.Message;
                    }
                }
            }
            return returnresult;
        }

        /// <summary>
        /// Retry counts extra attempts, and each one toggles Redo, so attempts alternate between
        /// direct and default proxy. For example, Retry 2 means direct, proxy, direct: three tries,
        /// 500 ms apart.
        /// </summary>
        public static UpdateResult UpdateCheck(string updateUrl, int Retry, bool Redo = false)
        {
            UpdateResult returnresult = new UpdateResult();
            returnresult.updatelinks = new List<string>();
            HttpWebResponse response = null;

            try
            {


                // Exiting here leaves status at 0 with an empty list and no message, which callers
                // cannot tell apart from a failure by status alone.
                if (MainForm.Go_Exit)
                {
                    return returnresult;
                }


                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(updateUrl);
                request.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);

                if (!Redo)
                {
                    request.Proxy = new WebProxy();
                }

                request.UserAgent = "Mozilla/5.0 (Windows NT 5.1; rv:31.0) Gecko/20100101 Firefox/31.0";
                request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                request.Headers["Accept-Language"] = "en-US,en;q=0.5";
                request.Headers["Accept-Encoding"] = "gzip, deflate";


                response = (HttpWebResponse)request.GetResponse();
                Stream stream = response.GetResponseStream();
                // Decompression is done by hand from the ContentEncoding header, since the request
                // advertises gzip and deflate but leaves AutomaticDecompression unset.
                if (response.ContentEncoding.ToLower().Contains("gzip"))
                    stream = new GZipStream(stream, CompressionMode.Decompress);
                else if (response.ContentEncoding.ToLower().Contains("deflate"))
                    stream = new DeflateStream(stream, CompressionMode.Decompress);


                // The text is decoded with Encoding.Default, whatever charset the response
                // declares.
                StreamReader sr = new StreamReader(stream, Encoding.Default);

                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    returnresult.updatelinks.Add(line);
                }

                response.Close();

                // A body needs at least two lines to count as an update. One line, or none, gives
                // -1.
                if (returnresult.updatelinks.Count > 1)
                {
                    returnresult.status = 1;
                }
                else
                {
                    returnresult.status = -1;
                }
            }
            catch (Exception ex)
            {
                // Closing both response objects releases the connection before the next attempt.
                if (response != null) response.Close();
                (ex as WebException)?.Response?.Close();

                if (Retry > 0)
                {
                    Thread.Sleep(500);
                    returnresult = UpdateCheck(updateUrl, Retry - 1, !Redo);
                }
                else
                {
                    returnresult.status = 0;
                    returnresult.message = ex.Message;
                }
            }
            return returnresult;
        }
    }


    /// <summary>
    /// Last_Ver and url are never set by these methods, and status defaults to 0.
    /// </summary>
    public struct UpdateResult
    {
        public int status;
        public string message;
        public List<string> updatelinks;
        public string Last_Ver;
        public string url;

    }
}
