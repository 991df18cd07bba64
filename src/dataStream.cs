/*
 * Wraps a BinaryReader and a BinaryWriter over either a file at a stored path or an in-memory copy
 * of a bundled asset, and exposes typed read and write calls. A caller sets the file name, opens
 * with createFile, openToRead, openToEdit or openToReadFromAPK, and then reads or writes values in
 * a fixed order. It must finish with the close method that matches how it opened, because each
 * close method closes its own set of streams.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary; 
using UnityEngine;

public class dataStream
{
	/// <summary>
	/// Holds the full path, directory prefix included; every setFileName overload rebuilds it.
	/// </summary>
	string fileName;
	FileStream fs;
	MemoryStream ms;
	BinaryWriter bw;
	BinaryReader br;
	BinaryFormatter bf;

	public dataStream ()
	{
		setFileName ("untitled.wix");
	}

	public void setFileName (string newFileName, bool inDocs) //if "inDocs" is true then the path will be Application.persistantDataPath 
	{
		fileName = getApplicationPath (inDocs) + newFileName;
	}

	public void setFileName (string newFileName)
	{
		fileName = getApplicationPath () + newFileName;
	}

	public bool checkIfFileExists ()
	{
		if (File.Exists (fileName)) {
			return true;
		}
		return false;
	}

	public string getFileName ()
	{
		return fileName;
	}

	FileStream getFs ()
	{
		return fs;
	}

	BinaryReader getBr ()
	{
		return br;
	}

	BinaryWriter getBw ()
	{
		return bw;
	}

	public void createFile ()
	{
		// FileMode.Create truncates an existing file or creates a new one.
		fs = new FileStream (fileName, FileMode.Create);
		bw = new BinaryWriter (fs);
		// The reader and the writer share one stream and so one position, so a read after writes
		// starts where the last write ended.
		br = new BinaryReader (fs);
	}

	public void writeToFile (int num)
	{
		bw.Write (num);
	}

	public void writeToFile (uint num)
	{
		bw.Write (num);
	}

	public void writeToFile (float num)
	{
		bw.Write (num);
	}

	public void writeToFile (string st)
	{
		// Written with a length prefix, which readString reverses.
		bw.Write (st);
	}

	public void writeToFile (bool st)
	{
		bw.Write (st);
	}

	public void openToReadFromAPK (string filename)
	{
		// Builds a jar URL to the assets folder inside the archive at Application.dataPath.
		WWW www = new WWW ("jar:file://" + Application.dataPath + "!/assets/" + filename);
		// Spins until the download finishes, blocking the calling thread.
		while (true) {
			if (www.isDone) {
				break;
			}

		}
		byte[] myBinaryData = new byte[www.bytes.Length];
		myBinaryData = www.bytes;


		ms = new MemoryStream (myBinaryData);
		ms.Position = 0;
		br = new BinaryReader (ms);
	}

	public void openToRead ()
	{
		// FileShare.None keeps other opens of the same file out until closeAfterRead.
		fs = new FileStream (fileName, FileMode.Open, FileAccess.Read, FileShare.None);
		fs.Position = 0;
		br = new BinaryReader (fs);
	}

	public void openToEdit ()
	{
		fs = new FileStream (fileName, FileMode.Open, FileAccess.ReadWrite);
		fs.Position = 0;
		br = new BinaryReader (fs);
		bw = new BinaryWriter (fs);
	}

	public int readInt ()
	{
		return br.ReadInt32 ();
	}

	public uint readUInt ()
	{
		return br.ReadUInt32 ();
	}

	public float readFloat ()
	{
		return br.ReadSingle ();
	}

	public string readString ()
	{
		return br.ReadString ();
	}
	public bool readBool ()
	{
		return br.ReadBoolean ();
	}
	public bool deleteFile ()
	{
		if (File.Exists (getFileName ())) {
			File.Delete (getFileName ());
			return true;
		}
		return false;
	}

	public void closeAfterRead ()
	{
		br.Close ();
		fs.Close ();
	}

	public void closeAfterEdit ()
	{
		bw.Close ();
		br.Close ();
		fs.Close ();
	}

	public void closeAfterReadFromAPK ()
	{
		ms.Close ();
		br.Close ();
	}

	public string getApplicationPath (bool inDocs)
	{

		if (inDocs == true) {
			return (Application.persistentDataPath + "/");
		}
		// With inDocs false, the prefix is the assets folder under Application.dataPath.
		return (Application.dataPath + "/assets/");
	}

	public string getApplicationPath ()
	{
		return (Application.persistentDataPath + "/");
	}
}
