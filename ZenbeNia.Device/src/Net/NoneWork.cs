/*
 * Implements AbsNetwork for a device with no network: every connect, disconnect, restart,
 * listening and destroy call returns without doing anything.
 */
namespace ZenbeNia.Device.Net
{
    public class NoneWork : AbsNetwork
    {
        #region Properties
        /// <summary>
        /// The signal level is always reported as 0.
        /// </summary>
        public override int CurrentSemaphore
        {
            get { return 0; }
        }
        #endregion

        public override void Connect()
        {
        }

        public override void ConnectAsync()
        {
        }

        public override void DisConnect()
        {
        }

        public override void DisConnectAsync()
        {
        }

        public override void ReStart()
        {
        }

        public override void StartListening(int interval)
        {
        }

        public override void StopListening()
        {
        }

        public override void Destory()
        {
            
        }
    }
}
