/*
 * Names two camera capture modes: a thumbnail or a full-size photo.
 */
using UnityEngine;
using UnionAssets.FLE;

 

public enum AN_CameraCaptureType {
    
	Thumbnail,
	FullSizePhoto
}
