using System;

namespace UI.DailyReward
{
    /// <summary>
    /// The continuous rewards (verification and purchase): their last known state and the
    /// requests that read or claim them. DailyRewardUI shows the state and claims through it.
    /// </summary>
    public class DailyRewardUIController
    {
        /// <summary>
        /// The request types of CGetContinueRewardRequest.
        /// </summary>
        public const int TYPE_QUERY = 0;
        public const int TYPE_VERIFY_REWARD = 1;
        public const int TYPE_PURCHASE_REWARD = 2;

        /// <summary>
        /// The state that the last answer gave.
        /// </summary>
        public class Process
        {
            public ContinuiusRewardInfo rewardInfo = new ContinuiusRewardInfo();
        }

        private static DailyRewardUIController m_Instance;

        public static DailyRewardUIController instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new DailyRewardUIController();
                return m_Instance;
            }
        }

        public Process process { get; private set; }

        private DailyRewardUIController()
        {
            process = new Process();
        }

        /// <summary>
        /// Asks the rewards' state; callback runs with the answer once it has been stored.
        /// </summary>
        public void SendRequest(Action<object> callback)
        {
            Send(TYPE_QUERY, callback);
        }

        /// <summary>
        /// Claims the verification (TYPE_VERIFY_REWARD) or purchase (TYPE_PURCHASE_REWARD) reward;
        /// callback runs with the answer once the new state has been stored.
        /// </summary>
        public void GetReward(int type, Action<object> callback)
        {
            Send(type, callback);
        }

        /// <summary>
        /// Shows the stored state on DailyRewardUI when the screen has been made.
        /// </summary>
        public void UpdateView()
        {
            if (UIManager.instance.IsUIExist<DailyRewardUI>())
            {
                UIManager.instance.GetUI<DailyRewardUI>().SetRewardInfo(process.rewardInfo);
            }
        }

        private void Send(int type, Action<object> callback)
        {
            CGetContinueRewardRequest request = new CGetContinueRewardRequest();
            request.setType(type);
            MessageHandler.instance.send(MessageTypeID.C_GET_CONTINUE_REWARD, MessageTypeID.S_GET_CONTINUE_REWARD, request, obj =>
            {
                SGetContinueRewardResponse response = (SGetContinueRewardResponse)obj;
                if (!MessageErrorCodeManager.instance.CheckReturnSucess(response.getErrorCode().ToString(), MessageBoxPos.Msg))
                    return;

                process.rewardInfo = response.getRewardInfo();
                if (callback != null)
                    callback(response);
            });
        }
    }
}
