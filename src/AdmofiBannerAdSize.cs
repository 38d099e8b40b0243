/*
 * Lists three banner ad sizes, each named by its width and height.
 */
using UnityEngine;

public enum AdmofiBannerAdSize
{
	ADM_320x50,
	ADM_468x60,
	ADM_728x90
}
