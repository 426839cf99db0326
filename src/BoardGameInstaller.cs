/*
 * Registers two Zenject memory pools that spawn on-board action buttons and attack-target markers
 * from prefabs set in the editor, pre-filling eight and six instances under named transform
 * groups.
 */
using UnityEngine;
using Zenject;
using Selrolor.Zombicide.Ingame;

public class BoardGameInstaller : MonoInstaller
{
	[SerializeField]
	OnBoardAction actionButtonPrefab;

    [SerializeField]
    OnBoardAttackTarget attackTargetPrefab;

    public override void InstallBindings()
    {
        Container.BindMemoryPool<OnBoardAction, OnBoardAction.Pool>().
            WithInitialSize(8).FromComponentInNewPrefab(actionButtonPrefab).
            UnderTransformGroup("Pool_ActionButtons");

        Container.BindMemoryPool<OnBoardAttackTarget, OnBoardAttackTarget.Pool>().
            WithInitialSize(6).FromComponentInNewPrefab(attackTargetPrefab).
            UnderTransformGroup("Pool_AttackTargets").NonLazy();
    }
}
