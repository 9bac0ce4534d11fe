/*
 * Hidden collectible. Once confirmed, it reports its TokenID to the gameplay manager, is destroyed
 * through UnlockableInteractable and plays the token-collect sound.
 */
using UnityEngine;
using TorbeDor;

public class HiddenCollectibleInteractable : UnlockableInteractable 
{
    [SerializeField]
    private int TokenID;
    #region METHODS
    public override void InteractionBehaviour()
    {
        //NOTIFY
        GameplayManager.Instance.OnHiddenCollectibleFound(TokenID);

        //Destroy
        base.InteractionBehaviour();

        // This still runs after base destruction because Unity destroys objects at the end of the
        // frame.
        ATManager.Instance.PlaySound(EStandartSounds.CollectToken);
    }
    #endregion
}
