/*
 * Keeps per-level tallies of destroyed or used items in a static table keyed by type name. Add
 * fills the table and Reset clears it. The query methods read the tallies back, either one key at
 * a time or summed over a group of keys, and Debug joins them into one log line. Because the table
 * is static, counts pile up across levels until Reset is called.
 */
using UnityEngine;
using System.Collections;

public class LevelBreaksInfo{
	/// <summary>
	/// Maps a type name to its boxed int count; a key is absent until its first Add, and every
	/// reader treats absence as zero.
	/// </summary>
	private static Hashtable simple=new Hashtable();

	private static readonly string[] available_types = { "Red", "Yellow", "Blue","Green","Purple","Orange","Cake","Bomb","Jam","Lava","Sandwich","Glass","Ice","Tornado","Glove","Firework" };
	private static readonly string[] bombs_types = { "Cake", "Bomb", "Jam" };

	/// <summary>
	/// Example: two Add("Red") calls leave simple["Red"] at 2.
	/// </summary>
	public static void Add(string type){
		if (simple.ContainsKey (type)) {
			int i = (int)simple [type];
			i = i + 1;
			simple [type] = i;
		} else {
			simple [type] = 1;
		}

	}

	public static string Debug(string separator="; "){
		string dbg_msg=string.Empty;
		dbg_msg = dbg_msg + "Bombs cleared: " + BombsCleared ();
		dbg_msg = dbg_msg + separator + "Fruits cleared: " + FruitsCleared ();
		dbg_msg = dbg_msg + separator + "Sandwiches cleared: " + SandwichesCleared ();
		dbg_msg = dbg_msg + separator + "Glass cleared: " + GlassCleared ();
		dbg_msg = dbg_msg + separator + "Ice cleared: " + IceCleared ();
		dbg_msg = dbg_msg + separator + "Tornado used: " + TornadoUsed ();
		dbg_msg = dbg_msg + separator + "GLove used: " + GloveUsed();
		dbg_msg = dbg_msg + separator + "Firework used: " + FireworkUsed();
		return dbg_msg;
	}

	public static void Reset(){
		simple.Clear ();
	}

	public static int FruitsCleared(){
		int total = 0;
		// Fruit keys are the ItemColor enum names, which match the keys written from a chip's
		// color via ToString.
		foreach(string type in System.Enum.GetNames(typeof(ItemColor))){
			if (simple.ContainsKey (type))
				total += (int)simple [type];
		}
		return total;
	}

	public static int BombsCleared(){
		int total = 0;
		// Cake, Bomb and Jam counts are summed into one bomb total.
		foreach(string type in bombs_types){
			if (simple.ContainsKey (type))
				total += (int)simple [type];
		}
		return total;
	}

	public static int SandwichesCleared(){
		return GenericCleared ("Sandwich");
	}

	public static int GlassCleared(){
		return GenericCleared ("Glass");
	}

	public static int IceCleared(){
		return GenericCleared ("Ice");
	}

	public static int GenericCleared(string name){
		int total = 0;
		if (simple.ContainsKey (name))
				total = (int)simple [name];
		return total;
	}

	public static int TornadoUsed(){
		return GenericCleared ("Tornado");
	}

	public static int GloveUsed(){
		return GenericCleared ("Glove");
	}

	public static int FireworkUsed(){
		return GenericCleared ("Firework");
	}
		

}
