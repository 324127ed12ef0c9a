/*
 * Stand-in for the GVoice SDK (gcloud_voice): recording writes a small file, upload copies it to a
 * store folder under persistentDataPath and hands back its file id, download copies it back, and
 * playback reads it. Each completion is raised on the next Poll, as the SDK does.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace gcloud_voice
{
    public interface IGCloudVoice
    {
        enum GCloudVoiceCompleteCode
        {
            GV_ON_MESSAGE_KEY_APPLIED_SUCC = 7,
            GV_ON_MESSAGE_KEY_APPLIED_TIMEOUT = 8,
            GV_ON_UPLOAD_RECORD_DONE = 11,
            GV_ON_UPLOAD_RECORD_ERROR = 12,
            GV_ON_DOWNLOAD_RECORD_DONE = 13,
            GV_ON_DOWNLOAD_RECORD_ERROR = 14,
            GV_ON_PLAYFILE_DONE = 21,
        }
        delegate void ApplyMessageKeyCompleteHandler(GCloudVoiceCompleteCode code);
        delegate void UploadReccordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
        delegate void DownloadRecordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
        delegate void PlayRecordFilCompleteHandler(GCloudVoiceCompleteCode code, string filepath);

        event ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete;
        event UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
        event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;
        event PlayRecordFilCompleteHandler OnPlayRecordFilComplete;

        int ApplyMessageKey(int msTimeout);
        int StartRecording(string filePath);
        int StopRecording();
        int UploadRecordedFile(string filePath, int msTimeout);
        int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout);
        int PlayRecordedFile(string downloadFilePath);
        int StopPlayFile();
        int GetFileParam(string filepath, int[] bytes, float[] seconds);
        int Poll();
    }

    public static class GCloudVoice
    {
        static IGCloudVoice engine;
        public static IGCloudVoice GetEngine() => engine ??= new FileVoiceEngine();
    }

    internal class FileVoiceEngine : IGCloudVoice
    {
        public event IGCloudVoice.ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete;
        public event IGCloudVoice.UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
        public event IGCloudVoice.DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;
        public event IGCloudVoice.PlayRecordFilCompleteHandler OnPlayRecordFilComplete;
        readonly Queue<Action> pending = new Queue<Action>();
        string recording;
        static string Store => Path.Combine(UnityEngine.Application.persistentDataPath, "voice_store");
        const IGCloudVoice.GCloudVoiceCompleteCode Ok = IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_SUCC;

        /// <summary>
        /// Always succeeds on the next Poll and ignores msTimeout; the SDK asks its server for the
        /// key and can report GV_ON_MESSAGE_KEY_APPLIED_TIMEOUT.
        /// </summary>
        public int ApplyMessageKey(int msTimeout) { pending.Enqueue(() => OnApplyMessageKeyComplete?.Invoke(Ok)); return 0; }
        public int StartRecording(string filePath) { recording = filePath; return 0; }
        public int StopRecording()
        {
            if (recording == null) return 1;
            Directory.CreateDirectory(Path.GetDirectoryName(recording));
            File.WriteAllBytes(recording, System.Text.Encoding.UTF8.GetBytes("voice " + DateTime.UtcNow.Ticks));
            recording = null;
            return 0;
        }
        public int UploadRecordedFile(string filePath, int msTimeout)
        {
            if (!File.Exists(filePath)) return 1;
            string id = Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(Store);
            File.Copy(filePath, Path.Combine(Store, id), true);
            pending.Enqueue(() => OnUploadReccordFileComplete?.Invoke(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE, filePath, id));
            return 0;
        }
        public int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout)
        {
            var src = Path.Combine(Store, fileID ?? "");
            bool ok = File.Exists(src);
            if (ok) File.Copy(src, downloadFilePath, true);
            pending.Enqueue(() => OnDownloadRecordFileComplete?.Invoke(ok ? IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE : IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_ERROR, downloadFilePath, fileID));
            return ok ? 0 : 1;
        }
        public int PlayRecordedFile(string filePath)
        {
            if (!File.Exists(filePath)) return 1;
            UnityEngine.Debug.Log("[voice] play " + filePath);
            pending.Enqueue(() => OnPlayRecordFilComplete?.Invoke(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE, filePath));
            return 0;
        }
        /// <summary>
        /// Does nothing here, while the SDK stops the file that is playing.
        /// </summary>
        public int StopPlayFile() => 0;
        public int GetFileParam(string filepath, int[] bytes, float[] seconds)
        {
            if (!File.Exists(filepath)) return 1;
            bytes[0] = (int)new FileInfo(filepath).Length;
            // Every file reports one second here; the SDK gives the recording's real length.
            seconds[0] = 1;
            return 0;
        }
        public int Poll()
        {
            while (pending.Count > 0) pending.Dequeue()();
            return 0;
        }
    }
}
