/*
 * Wraps the SOAP client so that the download, commit and status calls never throw. Each one
 * catches any exception, keeps its message in _error and returns a status value instead. On
 * success it sets _error to "Working". Callers check the returned enum, or read GetError for the
 * text. The connectivity check differs: it lets errors escape.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;


namespace RebuildWebServiceProxy{
    public class RebuildProxy{
        public enum DownloadSOPS{ NoSOPS, NoReferenceNo, OK};
        public enum CommitRebuild { NoReferenceNo, OK};
        public enum SystemTest { Failed, OK };
		
        private RebuildWebServiceProxy.RebuildWS.Service _rws;   //Proxy
        /// <summary>
        /// Holds the message of the last call that set it, and is null before any call has run.
        /// </summary>
        private string _error;

        public RebuildProxy(){
            WebService _webService = new WebService();

            _rws = new RebuildWebServiceProxy.RebuildWS.Service();
        }

        public RebuildProxy.DownloadSOPS downloadSOPS(string referenceNo, string FilePathToSOPS, string UserName){
			try{
				// A null reply makes the Length read throw, and the general catch then turns that
				// into NoSOPS.
				byte[] fileBuffer = _rws.DownLoadSops(referenceNo, UserName);
				int numread = fileBuffer.Length;
				if(!File.Exists(FilePathToSOPS)){
					using(FileStream outStream = File.Create(FilePathToSOPS)){
                        outStream.Write(fileBuffer, 0, numread);
                        outStream.Close();
                    }
				}
                else{
                using(FileStream outStream = File.OpenWrite(FilePathToSOPS)){
                    outStream.Write(fileBuffer,0,numread);
                    // OpenWrite keeps the old file length, so this line truncates the file.
                    // Without it, writing 60 bytes over a 100-byte file would leave the old bytes
                    // 60–99 at the end.
                    outStream.SetLength(numread);
                    outStream.Close();
                }
                }
			}
			catch(System.Web.Services.Protocols.SoapException e){
                _error=e.Message;
                return RebuildProxy.DownloadSOPS.NoSOPS;
			}
			catch(Exception exc){
                _error = exc.Message;
                return RebuildProxy.DownloadSOPS.NoSOPS;
			}
            _error = "Working";
            return RebuildProxy.DownloadSOPS.OK;
        }


        public RebuildProxy.CommitRebuild commitRebuild(string referenceNo, string userName)
        {
            try
            {
                _rws.CommitRebuild(referenceNo, userName);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                _error=e.Message;
                // Every failure, not only an unknown reference, maps to NoReferenceNo.
                return CommitRebuild.NoReferenceNo;
            }
            catch (Exception exc)
            {
                _error = exc.Message;
                return CommitRebuild.NoReferenceNo;
            }
            _error = "Working";
            return RebuildProxy.CommitRebuild.OK;
        }

        public RebuildProxy.SystemTest systemTest()
        {
            // There is no catch here, so network and SOAP failures reach the caller. If the reply
            // differs, _error keeps its previous value.
            string res = _rws.HelloWorld();

            if (res == "Hello World")
            {
                _error = "Working";
                return SystemTest.OK;
            }
            return SystemTest.Failed;
        }

        public string GetError()
        {
            return _error;
        }

        public void SetStatus(string refNo,string status,string userName)
        {
            try
            {
                _rws.SetOrderStatus(refNo, status, userName);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                _error = e.Message;
                // The method returns void, so _error is the caller's only sign that the call
                // failed.
                return;
            }
            catch (Exception exc)
            {
                _error = exc.Message;
                return;
            }
            _error = "Working";
        }

    }
}
