/*
 * Adds a Maze15 editor menu command that saves a new MazeDB asset under Resources, then highlights
 * it.
 */
using UnityEngine;
using UnityEditor;

public class EditorTools {

	[MenuItem ("Maze15/CreateDB")]
	private static void CreateDB()
	{
		MazeDB asset = ScriptableObject.CreateInstance<MazeDB>();
		
		AssetDatabase.CreateAsset( asset, "Assets/Resources/MazeDB.asset" );
		EditorGUIUtility.PingObject( asset );
	
	}
}
