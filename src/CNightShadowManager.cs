/*
 * Keeps eight flat shadow objects, four per leg, pinned under the player's two leg references and
 * turned in four diagonal directions. Each game update first copies each leg's x and z onto its
 * four shadows at one fixed height. Then, for each side group, it computes a shared target from
 * the pair's new positions and yaws both shadows toward it through GetLookAtRotation. Positions
 * must be set before the targets, because the targets are read back from the shadow transforms
 * that were just moved.
 */
using UnityEngine;

public class CNightShadowManager : CObjectBehaviour
{
		/// <summary>
		/// Together with the next declaration, these give each of the four side groups one left-leg
		/// and one right-leg shadow. All eight, and both leg references, must be assigned, because
		/// the update dereferences every one of them.
		/// </summary>
		public GameObject shadow_right_leg_front_side, shadow_left_leg_front_side, shadow_left_leg_right_side,shadow_right_leg_right_side;
		public GameObject shadow_right_leg_back_side, shadow_left_leg_back_side, shadow_left_leg_left_side,shadow_right_leg_left_side;
		public GameObject m_PlayerLeftLegRef,m_PlayerRightLegRef;
	
		/// <summary>
		/// Scratch value that is reused for each group in turn; nothing reads it across updates.
		/// </summary>
		private Vector3 m_TargetPosition;
		/// <summary>
		/// Scratch direction that is overwritten by every GetLookAtRotation call.
		/// </summary>
		private Vector3 m_LookAtDirection;
	
		protected override void OnStart ()
		{
				base.OnStart ();
			

			
		}
	

		protected override void OnGameUpdate (float a_fDeltaTime)
		{
				base.OnGameUpdate (a_fDeltaTime);
				
				
				// Only x and z follow the leg; y is held at one fixed height, so all shadows stay
				// on a single plane.
				shadow_left_leg_front_side.transform.position = new Vector3(m_PlayerLeftLegRef.transform.position.x,0.006451f,m_PlayerLeftLegRef.transform.position.z);
				shadow_left_leg_back_side.transform.position = new Vector3(m_PlayerLeftLegRef.transform.position.x,0.006451f,m_PlayerLeftLegRef.transform.position.z);
				shadow_left_leg_left_side.transform.position = new Vector3(m_PlayerLeftLegRef.transform.position.x,0.006451f,m_PlayerLeftLegRef.transform.position.z);
				shadow_left_leg_right_side.transform.position = new Vector3(m_PlayerLeftLegRef.transform.position.x,0.006451f,m_PlayerLeftLegRef.transform.position.z);

				shadow_right_leg_front_side.transform.position = new Vector3(m_PlayerRightLegRef.transform.position.x,0.006451f,m_PlayerRightLegRef.transform.position.z);
				shadow_right_leg_back_side.transform.position = new Vector3(m_PlayerRightLegRef.transform.position.x,0.006451f,m_PlayerRightLegRef.transform.position.z);
				shadow_right_leg_left_side.transform.position = new Vector3(m_PlayerRightLegRef.transform.position.x,0.006451f,m_PlayerRightLegRef.transform.position.z);
				shadow_right_leg_right_side.transform.position = new Vector3(m_PlayerRightLegRef.transform.position.x,0.006451f,m_PlayerRightLegRef.transform.position.z);

				
				// The front target is the pair's midpoint plus (1, 0, 1). With the left leg at x
				// 0, z 0 and the right leg at x 2, z 0, the target is x 2, z 1, so the left shadow
				// faces along (2, 0, 1), about 63 degrees of yaw.
				m_TargetPosition= ((shadow_left_leg_front_side.transform.position + (Vector3.forward*1.0f) + (Vector3.right*1.0f) ) +
				( shadow_right_leg_front_side.transform.position + (Vector3.forward*1.0f) + (Vector3.right*1.0f) ))  / (2.0f);
				shadow_left_leg_front_side.transform.rotation= GetLookAtRotation(shadow_left_leg_front_side.transform.position,m_TargetPosition);
				shadow_right_leg_front_side.transform.rotation= GetLookAtRotation(shadow_right_leg_front_side.transform.position,m_TargetPosition);



				// The back group uses the opposite offset, (-1, 0, -1), so its pair points away
				// from the front pair.
				m_TargetPosition= ((shadow_left_leg_back_side.transform.position + (Vector3.forward*-1.0f) + (Vector3.right*-1.0f) ) +
				( shadow_right_leg_back_side.transform.position + (Vector3.forward*-1.0f) + (Vector3.right*-1.0f)) ) / (2.0f);
				shadow_left_leg_back_side.transform.rotation= GetLookAtRotation(shadow_left_leg_back_side.transform.position,m_TargetPosition);
				shadow_right_leg_back_side.transform.rotation= GetLookAtRotation(shadow_right_leg_back_side.transform.position,m_TargetPosition);



				// The offset here is (1, 0, -1), and for the last group it is (-1, 0, 1), so the
				// four groups point along four different diagonals.
				m_TargetPosition= ((shadow_left_leg_left_side.transform.position + (Vector3.forward*-1.0f) + (Vector3.right*1.0f) ) +
				( shadow_right_leg_left_side.transform.position + (Vector3.forward*-1.0f) + (Vector3.right*1.0f) ))  / (2.0f);
				shadow_left_leg_left_side.transform.rotation= GetLookAtRotation(shadow_left_leg_left_side.transform.position,m_TargetPosition);
				shadow_right_leg_left_side.transform.rotation= GetLookAtRotation(shadow_right_leg_left_side.transform.position,m_TargetPosition);


				m_TargetPosition= ((shadow_left_leg_right_side.transform.position + (Vector3.forward*1.0f) + (Vector3.right*-1.0f) ) +
				( shadow_right_leg_right_side.transform.position + (Vector3.forward*1.0f) + (Vector3.right* -1.0f) ))  / (2.0f);
				shadow_left_leg_right_side.transform.rotation= GetLookAtRotation(shadow_left_leg_right_side.transform.position,m_TargetPosition);
				shadow_right_leg_right_side.transform.rotation= GetLookAtRotation(shadow_right_leg_right_side.transform.position,m_TargetPosition);


				
		}
		
		
		/// <summary>
		/// Keeps only the yaw of the rotation that faces from the object to the target, then forces
		/// -90 degrees of pitch and zero roll so the shadow lies flat while turning about the
		/// vertical axis. Because the targets share the shadows' height, the direction has no
		/// vertical part.
		/// </summary>
		private Quaternion GetLookAtRotation(Vector3 a_ObjectPosition,Vector3 a_TargetPosition)
		{
			
			
			
			m_LookAtDirection = a_TargetPosition - a_ObjectPosition;
			Vector3 objectLooksAtDirection = (Quaternion.LookRotation(m_LookAtDirection)).eulerAngles;
			objectLooksAtDirection.x = -90;
			objectLooksAtDirection.z = 0;
			Quaternion objectLooksAtRotation = Quaternion.Euler(objectLooksAtDirection);
			
			return objectLooksAtRotation;
			
			
			
		}
		
		
		
}
