/*
 * Records, uploads, downloads and plays voice messages through the GCloudVoice engine. Start gets
 * the engine, subscribes four completion handlers once, requests a message key and sets the record
 * and download file paths. Update keeps calling Poll, which raises those completions. Stopping a
 * recording starts an upload whose file id is kept, a finished download starts playback, and a
 * finished playback fires StopPlayVoice once. OnDestroy unsubscribes the handlers.
 */
using UnityEngine;
using System;
using gcloud_voice;



public class GVoiceDemo : MonoBehaviour
{
    public static GVoiceDemo Instance;
    string m_authkey;  //鉴权key
    string m_fileid = "";
    /// <summary>
    /// Selects the playback file: while null, the local recording plays, otherwise the downloaded
    /// file; both the upload and download handlers assign it.
    /// </summary>
    private byte[] m_ShareFileID;

    IGCloudVoice m_voiceengine;  //代理服务
    string m_recordpath;

    string m_downloadpath;
    bool bIsStart = false;
    bool bIsGetAuthKey = false;
    public Action StopPlayVoice;
    /// <summary>
    /// TableID, GameType, MajiangType and pos are stored by Click_btnStartRecord for the current
    /// recording.
    /// </summary>
    ulong TableID = 0;//房间ID
    int GameType = 0;
    int PokerType = 0;
    int MajiangType = 0;
    int pos = -1;
    public int Game = 0;

    void Start()
    {
        Instance = this;
        DebugLog.Log("GVocie语音Start的参数");
        if (m_voiceengine == null)
        {
            m_voiceengine = GCloudVoice.GetEngine();
        }

        // Handlers are attached only once per component.
        if (!bIsStart)
        {
            bIsStart = true;

            m_voiceengine.OnApplyMessageKeyComplete +=
                new IGCloudVoice.ApplyMessageKeyCompleteHandler(AppMessage);

            m_voiceengine.OnUploadReccordFileComplete += (new IGCloudVoice.UploadReccordFileCompleteHandler(UpVoice));

            m_voiceengine.OnDownloadRecordFileComplete += (new IGCloudVoice.DownloadRecordFileCompleteHandler(DownLoadVoice));

            m_voiceengine.OnPlayRecordFilComplete += (new IGCloudVoice.PlayRecordFilCompleteHandler(PlayComplete));
        }
        // A key is requested on first start; AppMessage sets bIsGetAuthKey only on a success code.
        if (!bIsGetAuthKey)
        {
            // 请求鉴权key
            m_voiceengine.ApplyMessageKey(6000);
        }

        // Fixed file names, so each recording and each download replaces the previous one.
        m_recordpath = Application.persistentDataPath + "/recording.dat";
        m_downloadpath = Application.persistentDataPath + "/download.dat";
    }

    void AppMessage(IGCloudVoice.GCloudVoiceCompleteCode code)
    {
        if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_SUCC)
        {
            bIsGetAuthKey = true;
        }
    }

    /*上传语音*/
    void UpVoice(IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
    {
        // Runs before the code check, so m_ShareFileID becomes non-null on any upload completion
        // and holds the id kept from the previous upload (empty on the first).
        m_ShareFileID = System.Text.Encoding.Default.GetBytes(m_fileid);
        if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE)
        {
            m_fileid = fileid;
            DebugLog.Log("上传完成" + ", filepath:" + filepath + " fileid len=" +fileid.Length + " fileid:" + fileid + " fileid len=" + fileid.Length);
        }
        else
        {
            DebugLog.Log("OnUploadReccordFileComplete error");
        }
    }

    /*下载语音*/
    void DownLoadVoice(IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
    {
        // After a finished download m_ShareFileID is non-null, so the playback started here reads
        // the download file.
        if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE)
        {
            DebugLog.Log("下载完成, filepath:" + filepath + " fileid:" + fileid);
            m_ShareFileID = System.Text.Encoding.Default.GetBytes(m_fileid);
            Click_btnPlayReocrdFile();
        }
    }

    /*播放完成*/
    void PlayComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string filepath)
    {
        DebugLog.LogError("语音播放完成" + ", filepath:" + filepath);
        if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE)
        {
            // Invoked once and then cleared, so callers must set it again before each playback.
            if (StopPlayVoice != null)
            {
                StopPlayVoice();
                StopPlayVoice = null;
            }
        }
    }

    void OnDestroy()
    {
        // Removing a new delegate works because delegates compare equal by target and method, so
        // this detaches the instances added in Start.
        m_voiceengine.OnApplyMessageKeyComplete -= (new IGCloudVoice.ApplyMessageKeyCompleteHandler(AppMessage));
        m_voiceengine.OnUploadReccordFileComplete -= (new IGCloudVoice.UploadReccordFileCompleteHandler(UpVoice));
        m_voiceengine.OnDownloadRecordFileComplete -= (new IGCloudVoice.DownloadRecordFileCompleteHandler(DownLoadVoice));
        m_voiceengine.OnPlayRecordFilComplete -= (new IGCloudVoice.PlayRecordFilCompleteHandler(PlayComplete));
    }

    void Update()
    {
        // Polled every frame.
        if (m_voiceengine != null)
            m_voiceengine.Poll();
    }

    /*点击申请Authkey*/
    public void Click_btnReqAuthKey()
    {
        m_voiceengine.ApplyMessageKey(15000);
    }

    /*点击开始录制*/
    public void Click_btnStartRecord(ulong tableid, int gameType, int majiangType, int Pos)
    {
        DebugLog.Log("开始录制");

        TableID = tableid;
        GameType = gameType;
        MajiangType = majiangType;
        pos = Pos;
        // Records into recording.dat, overwriting any earlier recording.
        m_voiceengine.StartRecording(m_recordpath);
    }

    /*点击停止录制*/
    public void Click_btnStopRecord()
    {
        int ret = m_voiceengine.StopRecording();
        DebugLog.Log("录制结束:" + ret);
        // A return of 0 means the recording stopped cleanly; only then is an upload started, with
        // 60 * 1000 = 60000 ms as its timeout.
        if (ret == 0)
        {
            DebugLog.Log("开始上传语音");
            m_voiceengine.UploadRecordedFile(m_recordpath, 60 * 1000);
        }
    }

    /*点击下载文件*/
    public void Click_btnDownloadFile(string Url)
    {
        // Downloads into the fixed download path; DownLoadVoice then starts playback when the
        // engine reports completion.
        int ret = m_voiceengine.DownloadRecordedFile(Url, m_downloadpath, 60 * 1000);
        if (ret == 0)
        {
            DebugLog.Log("开始下载");
        }
    }

    /*点击播放文件*/
    public void Click_btnPlayReocrdFile()
    {
        DebugLog.Log("开始播放语音");
        // Stays on the local recording until an upload or download handler has set m_ShareFileID.
        if (m_ShareFileID == null)
            m_voiceengine.PlayRecordedFile(m_recordpath);
        else
            m_voiceengine.PlayRecordedFile(m_downloadpath);
    }
    /*停止播放*/
    public void Click_btnStopPlayRecordFile()
    {
        m_voiceengine.StopPlayFile();
    }

    public void PrintLog(string str)
    {
    }

    public void Click_GetRecFileParam()
    {
        // Single-element arrays act as output buffers that GetFileParam fills with the duration
        // and size.
        int[] fileTime = new int[1];
        fileTime[0] = 0;
        float[] vFileSize = new float[1];
        vFileSize[0] = 0;
        m_voiceengine.GetFileParam(m_recordpath, fileTime, vFileSize);
    }
}
