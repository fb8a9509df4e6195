/*
 * Turns the C# ad request parameter objects into Java DTO objects for the Android mediation ad
 * SDK, through Unity's JNI wrappers. Each public builder passes a Java class name to
 * CreateAndSetBaseAndroidJavaObject, which fills the fields shared by every ad type. The builder
 * then sets the fields specific to its own ad type by their Java field names. RitScenesTypeEnumObj
 * works differently: it maps a C# enum value to a Java enum constant.
 */
using UnityEngine;

namespace FenvaDex.Union {
    public static class CSharpParamsToAndroidJavaObjectHelper {
        public static AndroidJavaObject RitScenesTypeEnumObj(LGShowAdParams showAdParams) {
            var enumStr = showAdParams.RitScenesType.ToString();
            // The "$" names a nested Java class. GetStatic reads the static field whose name
            // equals the C# enum member's name, so every RitScenesType member name must match a
            // constant of that Java enum exactly.
            var ttAdConstant = new AndroidJavaClass("com.fenvadex.msdk.api.TTAdConstant$GroMoreRitScenes");
            var resultAndroidJavaObj = ttAdConstant.GetStatic<AndroidJavaObject>(enumStr);
            return resultAndroidJavaObj;
        }

        public static AndroidJavaObject MediationFullScreenVideoAdDTO(
            LGFullScreenVideoAdRequestParams cSharpFullScreenVideoAdDto) {
            var fullScreenVideoAdDtoClassName =
                "com.ss.union.game.sdk.ad.ad_mediation.dto.LGMediationAdFullScreenVideoAdDTO";
            var mediationFullScreenVideoAdDTO =
                CreateAndSetBaseAndroidJavaObject(fullScreenVideoAdDtoClassName, cSharpFullScreenVideoAdDto);
            return mediationFullScreenVideoAdDTO;
        }

        public static AndroidJavaObject MediationRewardVideoAdDTO(LGRewardVideoAdRequestParams
            cSharpRewardVideoAdDto) {
            var rewardVideoAdDtoClassName = "com.ss.union.game.sdk.ad.ad_mediation.dto.LGMediationAdRewardVideoAdDTO";
            var mediationRewardVideoAdDTO =
                CreateAndSetBaseAndroidJavaObject(rewardVideoAdDtoClassName, cSharpRewardVideoAdDto);
            // Set writes Java fields by name. The names must match the Java DTO's fields, and the
            // values must have matching Java types.
            mediationRewardVideoAdDTO.Set("userID", cSharpRewardVideoAdDto.userID);
            mediationRewardVideoAdDTO.Set("rewardName", cSharpRewardVideoAdDto.rewardName);
            mediationRewardVideoAdDTO.Set("rewardAmount", cSharpRewardVideoAdDto.rewardAmount);
            mediationRewardVideoAdDTO.Set("mediaExtra", cSharpRewardVideoAdDto.mediaExtra);
            return mediationRewardVideoAdDTO;
        }

        public static AndroidJavaObject MediaionBannerAdDTO(LGBannerAdRequestParams bannerAdRequestParams) {
            var className = "com.ss.union.game.sdk.ad.ad_mediation.dto.LGMediationAdNativeBannerAdDTO";
            var androidJavaObject = CreateAndSetBaseAndroidJavaObject(className, bannerAdRequestParams);
            // Banner-only fields: the refresh interval and whether a close button may be shown.
            androidJavaObject.Set("refreshTime", bannerAdRequestParams.refreshTime);
            androidJavaObject.Set("allowShowCloseBtn", bannerAdRequestParams.allowShowCloseBtn);
            return androidJavaObject;
        }

        public static AndroidJavaObject MediationSplashAdDTO(LGSplashAdRequestParams splashAdRequestParams) {
            var className = "com.ss.union.game.sdk.ad.ad_mediation.dto.LGMediationAdSplashAdDTO";
            var androidJavaObject = CreateAndSetBaseAndroidJavaObject(className, splashAdRequestParams);
            // The Java field is named defaultAdRitId, but it takes the C# defaultCodeId value.
            androidJavaObject.Set("defaultAdRitId", splashAdRequestParams.defaultCodeId);
            androidJavaObject.Set("timeOut", splashAdRequestParams.timeOut);
            return androidJavaObject;
        }

        private static AndroidJavaObject CreateAndSetBaseAndroidJavaObject(string className,
            LGBaseAdRequestParams baseConfigAdDto) {
            // The Java class must have a public constructor that takes no arguments. All the
            // shared fields are set on the object afterwards.
            var androidJavaObject = new AndroidJavaObject(className);
            // Each DTO carries the current Unity activity as its Android context.
            androidJavaObject.Set("context", LGAndroidCoreObjectFactory.GetActivity());
            androidJavaObject.Set("codeID", baseConfigAdDto.codeId);
            // The nested ExpectedImageSize object is built through its two-argument constructor,
            // width first and then height, before it is stored on the DTO.
            var expectedImageSize = new AndroidJavaObject(
                "com.ss.union.game.sdk.ad.ad_mediation.dto.LGMediationAdBaseConfigAdDTO$ExpectedImageSize",
                baseConfigAdDto.expectedImageSize.Width, baseConfigAdDto.expectedImageSize.Height);
            androidJavaObject.Set("expectedImageSize", expectedImageSize);
            androidJavaObject.Set("supDeepLink", baseConfigAdDto.supDeepLink);
            androidJavaObject.Set("requestAdCount", baseConfigAdDto.requestAdCount);
            androidJavaObject.Set("videoPlayOrientation", baseConfigAdDto.videoPlayOrientation);
            // The express flag can only be switched on, through a method call. When isExpressAd is
            // false, no call is made and the flag keeps whatever value the new Java object starts
            // with.
            if (baseConfigAdDto.isExpressAd) androidJavaObject.Call("setCurrentIsExpressAd");
            return androidJavaObject;
        }
    }
}
