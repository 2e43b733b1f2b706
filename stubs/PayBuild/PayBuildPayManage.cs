// Stand-in for the billing SDK's PayBuildPayManage (PayBuild): the billing service is not here, so every payment answers "Fail".
namespace PayBuild
{
    public class PayBuildPayManage
    {
        private static PayBuildPayManage instance;
        private string answer = "Fail";

        public delegate void PayCallBack(string result);

        public static PayBuildPayManage Instance
        {
            get
            {
                if (instance == null)
                    instance = new PayBuildPayManage();
                return instance;
            }
        }

        /// <summary>Answers the callback at once: "Fail" (unpaid) unless a test set another answer.</summary>
        public void Pay(int payId, PayCallBack callBack)
        {
            if (callBack != null)
                callBack(answer);
        }

        /// <summary>Only tests may call this (the game and the start never do): the answer later payments get, e.g. "Success".</summary>
        public void AnswerForTests(string result) { answer = result; }
    }
}
