/*
 * On entry, reads the current fielding AI data and marks the fielder it names as the one fielding
 * the ball. It records that fielder's start position and turns him toward the ball's collision
 * point. StartSecondNearestFielderRunning sends the first fielder in the AI's nearest-fielders
 * list running toward the same point. It sets the shared flag that the catching state later reads
 * to stop him.
 */
using LitJson;
using UnityEngine;


	public class CFielderBouceBallFieldingState : CFieldingState
	{
        private CFielder newFielder = null;
	    private CFielder secondNearestFielder;
	    private LORROTEC.CFieldingAIData m_FieldingAIData = null;

        public override void Initialize()
        {
            base.Initialize();
			m_stateEvent =  CFieldingState.StateEvents.FielderBouceBallFieldingState;
        }
		
		public override void OnEnter()
        {
			DebugUtils.Log("CFielderBouceBallFieldingState : OnEnter");
            base.OnEnter();
            SelectAndSetFielderParameters();
            newFielder.LootAtCollisionPoint(m_FieldingAIData.CollisionPoint);
        }
		public override void FixGameUpdate(float a_fDeltaTime)
        {
            base.FixGameUpdate(a_fDeltaTime);
        }

        void SelectAndSetFielderParameters()
        {
            m_FieldingAIData = CGameFSM.ModuleHandler.GetFieldingAIData();
			// FielderID indexes ListOfFielder directly, so AI ids must equal list positions.
			newFielder = CFieldingFSM.Instance.ListOfFielder[m_FieldingAIData.FielderID];
            newFielder.m_amIFieldingTheBall = true;
			newFielder.m_StartPos = newFielder.transform.position;
        }

        void StartSecondNearestFielderRunning()
        {
			// This is a static flag. CFielderCatchingState checks it on entry, clears it and slows
			// this same fielder down.
			CFieldingSetting.m_ISSecondNearestFielderRunning = true;
            // The first entry of NearestFieldersList is turned into text and parsed as an int id.
            // int.Parse throws if that text is not a number.
            int secondNearestFieldersFielderId = int.Parse(m_FieldingAIData.NearestFieldersList.GetByIndex(0).ToString());
            secondNearestFielder = CFieldingFSM.Instance.ListOfFielder[secondNearestFieldersFielderId];
            secondNearestFielder.LootAtCollisionPoint(m_FieldingAIData.CollisionPoint);
            // The fielder's running speed is normalised into an animation playback speed before
            // the run clip starts.
            float secondFielderSpeed = CGameModuleHandler.Instance.GetNormalisedFielderRunningAnimationSpeed(secondNearestFielder.m_RunningSpeed);
            secondNearestFielder.PlayAnimationWithSpeed(CAnimationEnums.FielderAnimation.fielder_run,secondFielderSpeed);
        }


        public override void OnExit()
        {
            base.OnExit();
        }

    }
