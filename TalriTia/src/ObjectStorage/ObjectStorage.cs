/*
 * Wraps an S3-compatible bucket through one AmazonS3Client built from keys and an endpoint. It
 * lists every object under a prefix by following continuation tokens, and it downloads one object
 * to a file in chunks, raising a percent event each time the whole percent changes. S3ProgressArgs
 * and ObjectItem carry those results to callers.
 */
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TalriTia.ObjectStorage
{
    /// <summary>
    /// 진행률 (업로드, 다운로드 공통)
    /// </summary>
    public class S3ProgressArgs : EventArgs
    {
        /// <summary>
        /// Whole percent from 0 to 100, rounded down.
        /// </summary>
        public int PercentDone { get; set; }
        public long TransferredBytes { get; set; }
        public long TotalBytes { get; set; }
    }

    /// <summary>
    /// 버킷의 객체 한 개
    /// </summary>
    public class ObjectItem
    {
        public string Name { get; set; }            // 키 (prefix 포함)
        public long Length { get; set; }
        public DateTime LastWriteTime { get; set; }
    }

    /// <summary>
    /// S3 호환 오브젝트 스토리지 (path-style 주소)
    /// </summary>
    public class ObjectStorage
    {
        /// <summary>
        /// Built once in the constructor and shared by every call on this instance.
        /// </summary>
        private readonly AmazonS3Client s3Client;

        public event EventHandler<S3ProgressArgs> UploadProgressEvent;

        /// <param name="useSSL">"Y" 또는 "1" 이면 https, 그 외 http</param>
        public ObjectStorage(string accessKey, string secretKey, string endPoint, string useSSL)
        {
            // Any other value, including null or lower-case "y", selects plain http.
            bool isSSL = useSSL == "Y" || useSSL == "1";
            // The scheme and UseHttp both follow isSSL, and ForcePathStyle puts the bucket name in
            // the URL path instead of the host name.
            s3Client = new AmazonS3Client(accessKey, secretKey, new AmazonS3Config
            {
                ServiceURL = (isSSL ? "https://" : "http://") + endPoint,
                ForcePathStyle = true,
                UseHttp = !isSSL
            });
        }

        public async Task<bool> IsExistsBucket(string bucketName)
        {
            return await AmazonS3Util.DoesS3BucketExistV2Async(s3Client, bucketName).ConfigureAwait(false);
        }

        /// <summary>
        /// prefix 아래의 모든 객체 (1000개 단위로 이어서 조회)
        /// </summary>
        public async Task<List<ObjectItem>> ListObjectsAsync(string bucketName, string prefix)
        {
            List<ObjectItem> items = new List<ObjectItem>();
            ListObjectsV2Request request = new ListObjectsV2Request { BucketName = bucketName, Prefix = prefix };
            ListObjectsV2Response response;
            do
            {
                // Each page returns at most 1000 keys; IsTruncated says whether another page
                // follows.
                response = await s3Client.ListObjectsV2Async(request).ConfigureAwait(false);
                items.AddRange(response.S3Objects.Select(x => new ObjectItem { Name = x.Key, Length = x.Size, LastWriteTime = x.LastModified }));
                // Passing the token back makes the next request start where this page ended.
                request.ContinuationToken = response.NextContinuationToken;
            } while (response.IsTruncated);

            return items;
        }

        /// <summary>
        /// key 를 filePath 로 내려받으며 진행률이 바뀔 때마다 UploadProgressEvent, timeout(초) 0 은 제한 없음
        /// </summary>
        public async Task DownloadObjectAsync(string bucketName, string filePath, string key, CancellationToken cancellationToken, int timeout)
        {
            // The linked source cancels when either the caller's token or the timeout fires, and
            // the same token stops the request, the reads and the writes.
            using (CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                if (timeout > 0)
                    cts.CancelAfter(TimeSpan.FromSeconds(timeout));

                // The file is created only after the response arrives, so a failed GetObject
                // creates no file; FileMode.Create overwrites any existing file.
                using (GetObjectResponse response = await s3Client.GetObjectAsync(bucketName, key, cts.Token).ConfigureAwait(false))
                using (FileStream output = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    long total = response.ContentLength;
                    long transferred = 0;
                    int lastPercent = -1;
                    byte[] buffer = new byte[81920];
                    int read;
                    while ((read = await response.ResponseStream.ReadAsync(buffer, 0, buffer.Length, cts.Token).ConfigureAwait(false)) > 0)
                    {
                        await output.WriteAsync(buffer, 0, read, cts.Token).ConfigureAwait(false);
                        transferred += read;

                        // Example: total 1,000,000 and 81,920 bytes copied gives 8. A length of
                        // zero or less reports 100.
                        int percent = total > 0 ? (int)(transferred * 100 / total) : 100;
                        // The event fires only when the whole percent changes, so a large file
                        // raises about a hundred events at most. With ConfigureAwait(false),
                        // handlers may run off the UI thread.
                        if (percent != lastPercent)
                        {
                            lastPercent = percent;
                            UploadProgressEvent?.Invoke(this, new S3ProgressArgs { PercentDone = percent, TransferredBytes = transferred, TotalBytes = total });
                        }
                    }
                }
            }
        }
    }
}
