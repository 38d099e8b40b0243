/*
 * Downloads offer images as textures into a shared list, one coroutine per requested offer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadImage : MBSingleton<LoadImage> , ISingleton
{
    public List<Texture> Images; 
  
    public void OnInstanceCreated()
    {
        Images = new List<Texture>();
    }

    public void DownLoadImage(Offer off)
    {
        StartCoroutine(DownloadImage(off));
    }

    IEnumerator DownloadImage(Offer off)
    {
        WWW wwwData = new WWW(off.ImageUrl);       

        // Polls once per frame until the request finishes.
        while (!wwwData.isDone)
        {
            yield return null;
        }

        if (wwwData.error == null)
        {
            // Textures are appended in completion order, not request order. A failure adds
            // nothing.
            Images.Add(wwwData.texture);
        }
        else
        {
            Debug.Log("Data fail");
        }
    }

}
