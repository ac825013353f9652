/*
 * Polls the bundle's secret unlock conditions every frame. Start loads the HX asset, the same one
 * ModLoader merges into the game's list. In Update, each condition whose unlock is not yet saved
 * is checked. The code gathers which of its prerequisite secrets the save service reports as
 * unlocked and hands that list to CheckUnlockCondition.
 */
using Landfall.TABS;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ChinesedynastiesDD
{
    public class SecretConditionChecker : MonoBehaviour
    {
        public SecretUnlockConditions conditions;
        public void Start()=> this.conditions = Chinesedynasties.ModLoader.MainBundle.LoadAsset<SecretUnlockConditions>("HX");
        public void Update()
        {
            foreach (SecretUnlockCondition secretUnlockCondition in this.conditions.m_unlockConditions)
            {
                if (!ServiceLocator.GetService<ISaveLoaderService>().HasUnlockedSecret(secretUnlockCondition.m_unlock))
                {
                    List<string> list = new List<string>();
                    foreach (string text in secretUnlockCondition.m_conditionUnlocks)
                    {
                        if (ServiceLocator.GetService<ISaveLoaderService>().HasUnlockedSecret(text))
                        {
                            list.Add(text);
                        }
                    }
                    // The list is passed to the whole asset, not only to this condition, and it is
                    // rebuilt from scratch every frame.
                    this.conditions.CheckUnlockCondition(list);
                }
            }
        }
    }
}
