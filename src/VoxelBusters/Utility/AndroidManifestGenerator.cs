/*
 * Pairs a feature name with a required flag in a serializable struct. The constructor chains to
 * this() so the auto-property backing fields are assigned before their private setters run.
 */
using UnityEngine;

namespace VoxelBusters.Utility
{
	public class AndroidManifestGenerator
	{
		[System.Serializable]
		public struct Feature
		{
			public Feature(string _name, bool _required) : this()
			{
				Name	=	_name;
				Required=	_required;
			}
			
			public string Name{
				get;
				private set;
			}
			
			public bool Required{
				get;
				private set;
			}
		}
	}
}
