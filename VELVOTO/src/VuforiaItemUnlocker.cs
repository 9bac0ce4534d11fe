/*
 * When enabled and a scan is available, reports a scan of _itemKey. One hard-coded key succeeds at
 * once without timers. Other keys must claim a brand timer slot; if none is free, the scan limit
 * is reported with the remaining time.
 */
using UnityEngine;
using TorbeDor;

public class VuforiaItemUnlocker : MonoBehaviour 
{
    [SerializeField]
    private string _itemKey;

    private void OnEnable()
    {
        if (!Singleton<VuforiaController>.Instance.IsScanAvailable())
            return;

        if (_itemKey == "Walmart")
        {
            Singleton<VuforiaController>.Instance.OnScanSuccess(_itemKey, true);
            return;
        }

        System.TimeSpan remaining = new System.TimeSpan();
        var unlocked = LockedContentManager.OnScannedBrand(_itemKey, out remaining);

        if (unlocked)
        {
            Singleton<VuforiaController>.Instance.OnScanSuccess(_itemKey, false);
        }
        else
        {
            Singleton<VuforiaController>.Instance.ScanningLimitReached(remaining);
        }
    }
}
