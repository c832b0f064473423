using System;

namespace DrivingTest
{
    /// <summary>
    /// 发布的应用商店的枚举标签
    /// </summary>
    [FlagsAttribute]
    public enum PublishToAppStore
    {
        /// <summary>
        /// 默认值
        /// </summary>
        Default = 1,
        /// <summary>
        /// 苹果的应用商店
        /// </summary>
        Apple_iOS_AppStore = 0x0002,
        /// <summary>
        /// google的应用商店
        /// </summary>
        Google_Android_GooglePlay = 0x0004,
        /// <summary>
        /// 腾讯应用市场
        /// </summary>
        Tencent_YingYongBao = 0x0008,
    }
}
