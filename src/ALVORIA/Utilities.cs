using System.Globalization;
using UnityEngine;
using UnityEngine.AI;

namespace ALVORIA {
	public class Utilities : Singleton<Utilities> {
		/// <summary>
		/// Needs exactly three parts, for example "1,2.5,0" gives (1, 2.5, 0); any other count logs
		/// and returns zero. The numbers are read with a dot, whatever the current culture.
		/// </summary>
		public Vector3 TransformStringToVector(string str, char split_by=',') {
			string[] pos = str.Split(split_by);

			if (pos.Length != 3) {
				Debug.Log("Invalid string for parsing " + str);
				return new Vector3();
			}

			return new Vector3(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture), float.Parse(pos[2], CultureInfo.InvariantCulture));
		}
	}
}
