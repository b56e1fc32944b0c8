/*
 * Resolves a process management session by host, port and name, then keeps checking it. Poll
 * blocks the calling thread and pings the session after every poll interval. On the first false
 * ping or exception it logs the failure, raises ProcessPollFail once and returns.
 */
using System;
using CMS.Business.Util;
using System.Threading;
using CMS.Config;

namespace CMS.Business.Process {
    public class ProcessPoller {
        public delegate void ProcessPollFailedEventHandler();

        [field: NonSerialized] public event ProcessPollFailedEventHandler ProcessPollFail;

        private IProcessMgmtSession _session = null;
        private string _sessionName = string.Empty;
        /// <summary>
        /// Init replaces this default with "cms.masterprocess.poll.time", or 30000 ms when that
        /// setting is absent.
        /// </summary>
        private int _pollTime = 10000; //wait ten seconds if not configured

        public ProcessPoller(string sessionName, string host, string port) {
            this.Init(sessionName, host, port);
        }

        public void Poll() {
            try {
                // The loop ends only by an exception. A false ping is turned into one so that both
                // kinds of failure take the same logging and event path.
                while (true) {
                    if (!_session.Ping()) {
                        throw new Exception(String.Format("Ping returned false for session {0}", _sessionName));
                    }
                    Thread.Sleep(_pollTime);
                }
            } catch (Exception e) {
                CMSLogger.Logger.Error(String.Format("Poll failed for session {0}", _sessionName), e);
                ProcessPollFail?.Invoke();
            }
        }

        /// <summary>
        /// Errors here are only logged. If _session stays null, the first ping in Poll throws, and
        /// that raises ProcessPollFail.
        /// </summary>
        private void Init(string sessionName, string host, string port) {
            try {
                this._sessionName = sessionName;
                this._session = SessionResolver.Resolve(typeof(IProcessMgmtSession), host, port, sessionName) as IProcessMgmtSession;
                _pollTime = CMSConfigurationSettings.GetConfigInt("cms.masterprocess.poll.time", 30000);
                CMSLogger.Logger.Info(String.Format("Process poller initialized for session {0} on host {1} and port {2} with poll interval of {3}ms", _sessionName, host, port, _pollTime));
            } catch (Exception e) {
                CMSLogger.Logger.Error(e);
            }
        }
    }
}
