/*
 * Compares the remote version in the update config with the local one, downloads a newer package,
 * saves it under the persistent update path and unpacks it on a thread-pool thread. Because the
 * unpack runs off the main thread, its result is stored in unZipDone and run by Update on the main
 * thread. SuccessUpdate records the new version, flags MGUpdate and sets loadFinish; the next
 * Update then saves a flag and disables this component. Download, write and unpack failures end in
 * FailUpdate, which only releases the request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using System.IO;
using Update.Resource;



namespace Update
{
    public class UpdateManager : MonoBehaviour
    {
		/// <summary>
		/// Set in Awake; the package is saved under this folder and unpacked into it.
		/// </summary>
		string updatePath = string.Empty;
		VersionMainInfo versionMainInfo;
		
		void Awake(){
			updatePath = SysDef.PERSISTENT_RES_URL;
		}

		/// <summary>  
		/// WWW 对象  
		/// </summary>  
        WWW m_www;
		
		/// <summary>  
		/// 文件加载失败的回调  
		/// </summary>  
        System.Action failedLoad;

		/// <summary>  
		/// 线程池解压结束后交给主线程执行的结果（SuccessUpdate 或 FailUpdate）  
		/// </summary>  
		System.Action unZipDone;

		/// <summary>
		/// Runs the queued result on the main thread and clears it so it fires once.
		/// </summary>
		void Update(){
			if (unZipDone != null)
			{
				unZipDone();
				unZipDone = null;
			}
			if (loadFinish) 
			{
				loadFinish = false;
				CommonUtil.SetBool("qipuUpdateTip", true);
				// 只关掉本组件：关掉整个物体会停掉同一物体上仍在进行的预加载和配置请求
				this.enabled = false;
			}
		}
		/// <summary>
		/// Integer division rounds down and anything under 1024 bytes reports "1Kb", e.g. 1536
		/// gives "1Kb" and 3145728 gives "3Mb".
		/// </summary>
		public string GetZipSizeStr(int byteCount){
			if (byteCount < 1024)
				return "1Kb";
			else if (byteCount >= 1024 && byteCount < 1024 * 1024)
				return (byteCount / 1024).ToString() + "Kb";
			else
				return (byteCount / 1024 / 1024).ToString() + "Mb";	
		}

		/// <summary>  
		/// json 数据
		/// </summary>  
		public int ParseUpdateInfo(string str)
		{
            // Expects "version" and "url"; only a strictly higher parsed remote version starts a
            // download, so equal versions go to NotUpdate.
            var updateJson = TorleLia.Data.Json.JObject.Parse(str);
			versionMainInfo = new VersionMainInfo (updateJson);
			
			if (SysConf.parseVersionInt (versionMainInfo.version) > SysConf.VERSION_INT) {
				if (!string.IsNullOrEmpty (versionMainInfo.url)) {
					// The saved file name is the last segment of the url, and a failed request
					// routes to FailUpdate.
					DownLoadUpdateResources dUResources = new DownLoadUpdateResources ();
					dUResources.updateManager = this;
					dUResources.fileName = Path.GetFileName (versionMainInfo.url);
					failedLoad = () => {
						FailUpdate ();
					};
					StartCoroutine (CoroutineWWW ("http://" + GameClient.Client.Instance.Host + versionMainInfo.url, dUResources.GetDownLoadResourceByte));
				} else {
					Debug.Log("local version " + SysConf.VERSION + "  remote version "+ versionMainInfo.version);
					Debug.LogError ("url is null");
					NotUpdate ();
				}
			} else {
				NotUpdate ();
			}
			
			// Returns 0 whatever the outcome.
			return 0;
		}  

		public void NotUpdate(){
		}
		public void SuccessUpdate()
		{
			// Stores the remote version as current so the same config no longer triggers a
			// download.
			SysConf.VERSION_INT = SysConf.parseVersionInt (versionMainInfo.version);
			SysConf.SaveConf();
			ReleaseWWW ();
			MGUpdate.Instance.isUpdateQipu = true;
			loadFinish = true;
		}
		public void FailUpdate()
		{
			ReleaseWWW ();
		}
       

		bool loadFinish;	

		
        
        /// <summary>  
        /// WWW协同程序  
        /// </summary>  
        /// <param name="path">下载文件的路径</param>  
        /// <param name="action">下载结束后执行函数</param>  
        public IEnumerator CoroutineWWW(string path, System.Action<byte[]> action)
        {
            m_www = new WWW(path);
            yield return m_www;
            // On success the raw response bytes, not text, go to the action.
            if (!string.IsNullOrEmpty(m_www.error))
            {
                if (failedLoad != null) 
					failedLoad();
            }
            else
            {
                if (action != null) 
					action(m_www.bytes);
            }
        }
        
        void ReleaseWWW()
        {
            if (m_www != null)
                m_www.Dispose();
            m_www = null;
        }

		public VersionMainInfo VersionMainInfo
		{
			get 
			{
				return versionMainInfo;
			}
		}

		/// <summary>
		/// As a nested class it can reach UpdateManager's private updatePath and unZipDone.
		/// </summary>
		class DownLoadUpdateResources 
		{
			public UpdateManager updateManager;
			public string fileName;
			public void GetDownLoadResourceByte(byte[] bytes)
			{
				string path = updateManager.updatePath + ResPathManager.SavePath + fileName;
				
                try
                {
                    using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                    {
                        // Truncating first ensures an older, longer file leaves no stale tail
                        // after the new bytes.
                        fs.SetLength(0);
                        fs.Write(bytes, 0, bytes.Length);
                        fs.Flush();
                    }
                }
                catch (Exception)
                {
					updateManager.FailUpdate ();
					return;
				}

				// Only names containing ".zip" after the first character are unpacked; any other
				// file counts as a failed update.
				if (fileName.IndexOf (".zip") > 0) {
					ThreadPool.QueueUserWorkItem (new WaitCallback((o) =>
	                {
						try
						{
                            // UnpackZip calls the finish callback only after every entry is
                            // written, which queues SuccessUpdate; a returned error or exception
                            // queues FailUpdate instead. The archive file is deleted afterwards
                            // either way.
                            Exception err = ZipUtil.UnpackZip(path, updateManager.updatePath, string.Empty, filename =>
	                        {
	                        }, () =>
                            {
                                updateManager.unZipDone = updateManager.SuccessUpdate;
                            });

	                        if (err != null)
	                        {
	                            UnPackErrorDeal();
	                        }
	                    }
	                    catch (Exception ex)
						{
							Debug.LogError(ex.ToString());
							UnPackErrorDeal();
						}
						finally
						{
							File.Delete(path);
	                    }
					}));
				} else {
					updateManager.FailUpdate ();
				}							
			}

			void UnPackErrorDeal(){
				updateManager.unZipDone = updateManager.FailUpdate;
			}
		}


    }

}
