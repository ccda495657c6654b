// Stand-in for the Ad SDK, not the SDK: there is no ad network here. A rewarded video is ready
// (IsVideoFlag, settable) and ends at once, as watched to the end.
using System;

namespace Ad
{
    public class AdsSystem
    {
        static AdsSystem instance;

        public static AdsSystem GetInstance() => instance ??= new AdsSystem();

        public bool IsVideoFlag = true;

        /// <summary>The callback gets "SUCCEED", the name of CallBackStatus.SUCCEED.</summary>
        public void ShowVideo(Action<string> callback) => callback("SUCCEED");
    }
}
