using System;
using UnityEngine;

/// <summary>A button that asks for a reward ad; its owner says how to play it and what the reward is.</summary>
public class RewardWatchAdButton : MonoBehaviour
{
    public Action finishWatchAdAction;
    public Action<RewardWatchAdButton> availableActionButton;

    public void OnClick()
    {
        if (availableActionButton != null) availableActionButton(this);
    }
}
