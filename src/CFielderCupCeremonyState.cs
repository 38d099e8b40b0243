/*
 * Stages a cup ceremony. It plays a crowd cheer and moves each non-null fielder to the world
 * origin facing 180° about the y axis. The first eight of those fielders, in list order, get
 * ceremony clips 00–07. A VIP and a cup are then created from Resources at the same spot, each
 * with its own clip. OnExit stops the cheer, sends the fielders back to the alert clip at the
 * origin, and destroys both created objects.
 */
using System.Collections.Generic;
using UnityEngine;


	public class CFielderCupCeremonyState : CFieldingState
	{
		#region VARIABLE_DECLARATIONS
		List<CFielder> m_lstOfFielders;
        int count = 0;
		GameObject vip;
		GameObject world_cup;
        #endregion
        public override void Initialize()
        {
            base.Initialize();
            m_stateEvent =  CFieldingState.StateEvents.FielderCupCeremonyState;
        }
        
        public override void OnEnter()
        {
            base.OnEnter();
            DebugUtils.Log("OnEnter", 12, DebugCategory.ALL);
			GameFSM.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_crowd_cheer_6s_01, 1f, 1f);
			
            count = 0;
            m_lstOfFielders = CFieldingFSM.Instance.ListOfFielder;
			
            // count rises only for non-null fielders, so a null entry does not shift the clips of
            // later fielders. A ninth or later fielder is moved but gets no clip.
            foreach (CFielder fielder in m_lstOfFielders)
            {
				if(fielder != null)
				{
					fielder.transform.position = Vector3.zero;
					// All fielders share one spot and facing, so the ceremony clips must carry
					// each fielder's own offset from that point.
					fielder.transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
					switch (count)
					{
						case 0:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_ceremony_00);
							break;
						case 1:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_ceremony_01);
							break;
						case 2:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_ceremony_02);
							break;
						case 3:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_ceremony_03);
							break;
						case 4:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_ceremony_04);
							break;
						case 5:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_ceremony_05);
							break;
						case 6:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_ceremony_06);
							break;
						case 7:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_ceremony_07);
							break;
					}
					count++;
				}
            }
			
			// Each entry creates new instances loaded by path from a Resources folder, and only
			// OnExit destroys them. Entries and exits must pair, or extra copies are left in the
			// scene.
			vip = (GameObject.Instantiate(Resources.Load("MainCharacters/vip")) as GameObject);
			vip.transform.position = Vector3.zero;
			vip.transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
			Animator vip_animator = vip.GetComponent<Animator>();
			vip_animator.Play(GameFSM.AnimationHashIDs.vip_ceremony_00);
			
			world_cup = (GameObject.Instantiate(Resources.Load("MainCharacters/world_cup")) as GameObject);
			world_cup.transform.position = Vector3.zero;
			world_cup.transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
			Animator worldCupAnimator = world_cup.GetComponent<Animator>();
			worldCupAnimator.Play(GameFSM.AnimationHashIDs.worldCup_00);
			
        }
        public override void OnExit()
        {
            base.OnExit();
			GameFSM.p_SoundManagerInstance.StopSound(SoundType.sfx_cricket_inGame_crowd_cheer_6s_01);
            count = 0;
            m_lstOfFielders = CFieldingFSM.Instance.ListOfFielder;
            foreach (CFielder fielder in m_lstOfFielders)
            {
				if(fielder != null)
				{
					fielder.transform.position = Vector3.zero;
					fielder.transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
					// Counts 0–7 all play the alert clip, so up to eight non-null fielders are
					// reset. Later ones are moved but keep their last clip.
					switch (count)
					{
						case 0:
						case 1:
						case 2:
						case 3:
						case 4:
						case 5:
						case 6:
						case 7:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_alert);
							break;
					}
					count++;
				}
            }
			m_lstOfFielders=null;
			// The references are nulled after Destroy, so this state holds no handle to the
			// destroyed objects.
			GameObject.Destroy(vip);
			vip = null;
			GameObject.Destroy(world_cup);
			world_cup = null;
        }
		

    }
