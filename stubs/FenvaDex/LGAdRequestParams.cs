// Stand-in for the SDK's ad request and show parameters (read by CSharpParamsToAndroidJavaObjectHelper).
namespace FenvaDex.Union
{
    public class LGBaseAdRequestParams
    {
        public class ExpectedImageSize
        {
            public int Width;
            public int Height;
        }

        public string android_AdId;
        public ExpectedImageSize expectedImageSize = new ExpectedImageSize();
        public bool supDeepLink;
        public int requestAdCount = 1;
        public int videoPlayOrientation;
        public bool isExpressAd;

        // The ad unit id for this platform.
        public string codeId
        {
            get { return android_AdId; }
        }
    }

    public class LGRewardVideoAdRequestParams : LGBaseAdRequestParams
    {
        public string userID;
        public string rewardName;
        public int rewardAmount;
        public string mediaExtra;
    }

    public class LGBannerAdRequestParams : LGBaseAdRequestParams
    {
        public int refreshTime;
        public bool allowShowCloseBtn;
    }

    public class LGSplashAdRequestParams : LGBaseAdRequestParams
    {
        public string defaultCodeId;
        public int timeOut;
    }

    public class LGFullScreenVideoAdRequestParams : LGBaseAdRequestParams
    {
    }

    public class LGShowAdParams
    {
        public LGRitScenesType RitScenesType;
    }
}
