/*
 * Show returns a task and takes an optional OnPresented callback, which is null when omitted.
 */
using System;
using System.Threading.Tasks;

namespace Xamarinos.AdMob.Forms.Abstractions
{
    /// <summary>
    /// IInterstitialAdManager 接口
    /// </summary>
    public interface IInterstitialAdManager
    {
        Task Show(Action OnPresented = null);
    }
}
