using UnityEngine;

/// <summary>
/// Anchors a sprite to the UIRoot using each side's relative position plus a pixel offset, so it
/// keeps its place when the resolution changes.
/// </summary>
public class CAnchorBottomLeftOffset : MonoBehaviour {

    public int leftAnchor;             //Left Anchor Value
    public int rightAnchor;            //Right Anchor Value
    public int bottomAnchor;           //Bottom Anchor Value
    public int topAnchor;              //Top Anchor Value

    /// <summary>
    /// Relative values run from 0 to 1 across the UIRoot. For example, 0 with an offset of 20 puts
    /// that edge 20 pixels in from the left or bottom.
    /// </summary>
    public float relativeLeftAnchor;            //Defines Left anchor relativity
    public float relativeRightAnchor = 0.0f;    //Defines Right anchor relativity
    public float relativeBottomAnchor;          //Defines Bottom anchor relativity
    public float relativeTopAnchor = 0.0f;      //Defines Top anchor relativity

    UISprite sprite;            //Width & Height field of HUD
    UIRoot uiRoot;              //UIRoot is the mandatory parent for all NGui's Controls
	void Start ()               //Is executed once at the very beginning
    {
        //Implicit check to get the parent UIRoot
        uiRoot = NGUITools.FindInParents<UIRoot>(this.gameObject);

        // Assinged the Game Object's sprite attribute to local sprite attribute
        sprite = gameObject.GetComponent<UISprite>();

        //Anchors the contrl with Uiroot Only if UIRoot is available
        if(uiRoot!=null)
        {
            //Sets the anchor of the control to UIRoot its parent.
            //Like this we gurantee that they stay in the same place as UIRoot on device change / resolution change. 
            //The size of the control might change based on size of the virtual resoluion chosen in UIRoot Editor.
            
            sprite.SetAnchor(uiRoot.gameObject.transform);
            
            //Similar to programatically applying anchoring using Anchor(Relativity) via UInspector
            sprite.leftAnchor.Set(relativeLeftAnchor, leftAnchor);
            sprite.rightAnchor.Set(relativeRightAnchor, rightAnchor);
            sprite.bottomAnchor.Set(relativeBottomAnchor,bottomAnchor);
            sprite.topAnchor.Set(relativeTopAnchor,topAnchor);
            
            // Resetting and then updating applies the new anchors straight away, rather than
            // waiting for NGUI's next update.
            sprite.ResetAnchors();
            sprite.UpdateAnchors();
        }
	}	
}
