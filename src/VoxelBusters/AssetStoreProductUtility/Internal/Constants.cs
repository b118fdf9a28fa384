using UnityEngine;

#pragma warning disable

namespace VoxelBusters.AssetStoreProductUtility.Internal
{
	internal class Constants : MonoBehaviour {
	
		internal	const	string	kCopyrights						=	"Copyright © 2015 Sample Studio. All rights reserved.";

		internal	const	string	kButtonSkipVersion				=	"Skip";
		internal	const	string	kButtonDownloadFromAssetStore	=	"Go To Asset Store";
		internal	const	string	kButtonDownloadFromOurServer	=	"Download";
	
	}
}
