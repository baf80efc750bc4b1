/*
 * Loads an XML text asset through Unity's Resources system, parses it with XMLParser into a
 * Hashtable, and reads or writes that tree by explicit paths. A path alternates a tag string and a
 * zero-based index: the tag picks an XMLNodeList from the current table or node, the index picks
 * one XMLNode from that list, and this repeats down to the target tier. Getters return a node's
 * "@name" or "_text" entry, setters overwrite those entries, and the count methods give list
 * lengths or node entry counts so callers can loop over siblings. The SetTwo methods walk the tree
 * recursively from tier 1 to tier 6; wherever a tag equals one of two given names, they load a
 * Resources asset named by that node's text and store it as the text of the node under the paired
 * tag. No state is kept between calls, and each method works on the table passed to it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class XMLLoad {
	/// <summary>
	/// Each method below takes a parameter also named xmlHashtable, which hides this static field
	/// inside it, so they all work on the table they are given rather than on this field.
	/// </summary>
	public static Hashtable xmlHashtable;

	/// <summary>
	/// Returns a fixed string and touches no XML data.
	/// </summary>
	public virtual string ReturnXMLLoad(){
		return "yay";
	}

	/// <summary>
	/// filePath is a path under a Resources folder, without the file extension, as Resources.Load
	/// expects. If nothing is found there, or the asset is not a TextAsset, the as cast gives null
	/// and the ToString call throws a NullReferenceException, which reaches the caller.
	/// </summary>
	public virtual Hashtable ReadXMLIntoHashTable (string filePath) {
		XMLParser parser = new XMLParser();
		Hashtable readHash = null;
		TextAsset androidResources = Resources.Load(filePath) as TextAsset;
		// TextAsset.ToString gives the asset's text, and the parser's Hashtable becomes the root
		// that every path in the other methods starts from.
		readHash = parser.Parse(androidResources.ToString());
		return readHash;
	}
	
	public virtual string GetNameFromTier3 (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID){
		string returnName;
		
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
		// The as cast gives null for a null or non-string entry instead of throwing, so callers
		// must handle a null name.
		returnName = tier3NodeSelector["@name"] as string;
		
		return returnName;
	}
	
	public virtual string GetNameFromTier4 (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID){
		string returnName;
		
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];		
		XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
		XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];
		returnName = tier4NodeSelector["@name"] as string;
		return returnName;
	}
	
	public virtual string GetNameFromTier5 (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, string tier5Tag, int tier5ID){
		string returnName;
		
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];		
		XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
		XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];		
		XMLNodeList tier5NodeList = (XMLNodeList) tier4NodeSelector[tier5Tag];
		XMLNode tier5NodeSelector = (XMLNode) tier5NodeList[tier5ID];
		returnName = tier5NodeSelector["@name"] as string;
		
		return returnName;	
	}
	
	public virtual int GetTier3ID (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, object tier3Value){
		string returnName = null; 
		
		int tier3IDCount = GetTier3IDCount(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag);
		
		// Each pass walks the whole path again from the root, so the cost is the sibling count
		// times the path depth.
		for(int tempTier3ID = 0; tempTier3ID < tier3IDCount; tempTier3ID++){
		
			// Any exception in one pass is swallowed and only skips that index. The search then
			// goes on with the next sibling.
			try{
				XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
				XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
				XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
				XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
				XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
				XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tempTier3ID];
				returnName = tier3NodeSelector["@name"] as string;
				// object.Equals is true when both sides are null, so a null tier3Value matches the
				// first sibling whose name is missing or not a string. A non-string tier3Value
				// never equals a string name. Example: names "red","green","blue" and value
				// "green" fail at index 0 and match at index 1, so the method returns 1.
				if(object.Equals(returnName, tier3Value)){
					return tempTier3ID;
				}
			}catch{
			
			}
		
		}
		
		// This is also the result for an empty list, because the loop body never runs.
		return -1; // return -1 if name does not exist
	}
	
	/// <summary>
	/// Same search as GetTier3ID, with one more fixed tag/index step before the searched list. With
	/// duplicate names, only the lowest matching index is returned, because the loop returns on its
	/// first match.
	/// </summary>
	public virtual int GetTier4ID (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, object tier4Value){
		string returnName = null; 
		
		// The count lookup is unguarded, so a broken path above tier 4 throws here instead of
		// giving -1.
		int tier4IDCount = GetTier4IDCount(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag);
		
		for(int tempTier4ID = 0; tempTier4ID < tier4IDCount; tempTier4ID++){
		
			try{
				XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
				XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
				XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
				XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
				XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
				XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
				XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
				XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tempTier4ID];
				returnName = tier4NodeSelector["@name"] as string;
				if(object.Equals(returnName, tier4Value)){
					return tempTier4ID;
				}
			}catch{
			}
		
		}
		
		return -1; // return -1 if name does not exist
	
	}
	
	/// <summary>
	/// Same search as GetTier3ID over the tier 5 siblings under a fixed four-step path. The count
	/// lookup before the loop is likewise unguarded.
	/// </summary>
	public virtual int GetTier5ID (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, string tier5Tag, object tier5Value){
		string returnName = null; 
		
		int tier5IDCount = GetTier5IDCount(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag);
		
		for(int tempTier5ID = 0; tempTier5ID < tier5IDCount; tempTier5ID++){
		
			try{
				XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
				XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
				XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
				XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
				XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
				XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
				XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
				XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];
				XMLNodeList tier5NodeList = (XMLNodeList) tier4NodeSelector[tier5Tag];
				XMLNode tier5NodeSelector = (XMLNode) tier5NodeList[tempTier5ID];
				returnName = tier5NodeSelector["@name"] as string;
				if(object.Equals(returnName, tier5Value)){
					return tempTier5ID;
				}
			}catch{
			}
		
		}
		
		return -1; // return -1 if name does not exist
	}

	/// <summary>
	/// Entry point for the recursive pairing pass. It always returns null, so its object return
	/// type carries no result.
	/// </summary>
	public virtual object SetTwoElementValues (Hashtable xmlHashtable, string element1Name, string element1Value, string element2Name, string element2Value) {
		SetTwoTier1ElementValues(xmlHashtable, element1Name, element1Value, element2Name, element2Value);
		
		return null;
	}
	
	/// <summary>
	/// Top of the recursive pass over the root table. Each root key is skipped, handled as a
	/// matching tag, or descended into node by node. The pairing rule at every tier: when a tag
	/// equals element1Name, node 0 under that tag gives its text as a Resources path, and the
	/// loaded asset becomes the text of node 0 under the tag named element1Value in the same
	/// parent. element2Name and element2Value work the same way.
	/// </summary>
	public virtual void SetTwoTier1ElementValues (Hashtable xmlHashtable, string element1Name, string element1Value, string element2Name, string element2Value){
		foreach (DictionaryEntry tier1IDSelectHashTable in xmlHashtable){
			// Declared inside the loop, so the index restarts at 0 for every root key and matches
			// that key's own list.
			int tier1ID = 0;
			string tier1Tag = tier1IDSelectHashTable.Key as string;
			// These three keys are never paired or descended into, and every SetTwo tier opens
			// with the same check.
			if(tier1Tag == "_text" || tier1Tag == "_name" || tier1Tag == "@name"){
				continue;
			}
			
			// A matching tag is handled and then passed over by continue, so nodes under a matched
			// tag are never searched for further matches.
			if(tier1Tag == element1Name){
				try{
					string elementName = null;
					// Only node 0 of the matching list is read, so later siblings with the same
					// tag are ignored. The as cast gives null if the text is not a string.
					elementName = GetValueFromTier1(xmlHashtable, tier1Tag, 0) as string;
					// The tag argument here is element1Value, so the target is node 0 under that
					// key in the root, not the node just read. The stored value is the loaded
					// UnityEngine.Object, or null when nothing is found at that path, and it
					// replaces the node's text; a later GetValueFromTier1 on that node cast with
					// as string then gives null.
					SetTier1Value(xmlHashtable, element1Value, 0, Resources.Load(elementName));
				}catch{
		
				}
				
				continue;
			}
			
			// element2Name is tested only after element1Name, so if both names are equal, only the
			// element1 pairing runs for that tag.
			if(tier1Tag == element2Name){
				try{
					string elementName = null;
					elementName = GetValueFromTier1(xmlHashtable, tier1Tag, 0) as string;
					SetTier1Value(xmlHashtable, element2Value, 0, Resources.Load(elementName));
				}catch{
		
				}
				
				continue;
			}
			
			// The try covers the cast and the whole recursion below. A failure at any depth
			// silently ends the walk of the rest of this key's list, and the loop moves on to the
			// next root key.
			try{
			
				// The list elements themselves are not used, only counted. Each deeper call finds
				// its node again from the root by tag and index.
				foreach (object IDObject in (IEnumerable)tier1IDSelectHashTable.Value){
					// tier1ID counts the nodes of this list in order, so each sibling is searched.
					SetTwoTier2ElementValues(xmlHashtable, element1Name, element1Value, element2Name, element2Value, tier1Tag, tier1ID);
					tier1ID++;
				}
				
			}catch{
			
			}
		}
	}
	
	/// <summary>
	/// Same pass one level down. It walks from the root to the chosen tier 1 node and enumerates
	/// that node's entries as key/value pairs, where each key is a child tag. Its own path lookups
	/// are unguarded, so their failures reach the try in SetTwoTier1ElementValues.
	/// </summary>
	public virtual void SetTwoTier2ElementValues (Hashtable xmlHashtable, string element1Name, string element1Value, string element2Name, string element2Value, string tier1Tag, int tier1ID){
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		
		foreach (DictionaryEntry tier2IDSelectHashTable in tier1NodeSelector){
			// The index restarts at 0 for each child tag, so it always counts positions within
			// that tag's list.
			int tier2ID = 0;
			string tier2Tag = tier2IDSelectHashTable.Key as string;
			if(tier2Tag == "_text" || tier2Tag == "_name" || tier2Tag == "@name"){
				continue;
			}
			
			if(tier2Tag == element1Name){
				try{
					string elementName = null;
					// Reads node 0 under the matching tag inside this tier 1 node.
					elementName = GetValueFromTier2(xmlHashtable, tier1Tag, tier1ID, tier2Tag, 0) as string;
					// Writes to node 0 under the element1Value tag inside the same tier 1 node.
					// That is a child node, so the node being enumerated here is not itself
					// changed.
					SetTier2Value(xmlHashtable, tier1Tag, tier1ID, element1Value, 0, Resources.Load(elementName));
				}catch{
		
				}
				
				continue;
			}
			
			if(tier2Tag == element2Name){
				try{
					string elementName = null;
					elementName = GetValueFromTier2(xmlHashtable, tier1Tag, tier1ID, tier2Tag, 0) as string;
					// Mirrors the element1 branch, reading under element2Name and writing under
					// element2Value.
					SetTier2Value(xmlHashtable, tier1Tag, tier1ID, element2Value, 0, Resources.Load(elementName));
				}catch{
		
				}
				
				continue;
			}
			
			// As at tier 1, a failure anywhere in the deeper recursion stops the walk of this
			// tag's remaining siblings.
			try{			
				foreach (object IDObject in (IEnumerable)tier2IDSelectHashTable.Value){
					SetTwoTier3ElementValues(xmlHashtable, element1Name, element1Value, element2Name, element2Value, tier1Tag, tier1ID, tier2Tag, tier2ID);
					tier2ID++;
				}
			}catch{
			
			}
		}
	}
	
	/// <summary>
	/// Walks two tag/index steps from the root and then applies the same skip, pair or descend
	/// choice to each entry of the chosen tier 2 node. Failures in the path lookups propagate to
	/// the try in the tier 2 caller.
	/// </summary>
	public virtual void SetTwoTier3ElementValues (Hashtable xmlHashtable, string element1Name, string element1Value, string element2Name, string element2Value, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID){
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		
		foreach (DictionaryEntry tier3IDSelectHashTable in tier2NodeSelector){
			int tier3ID = 0;
			string tier3Tag = tier3IDSelectHashTable.Key as string;
			if(tier3Tag == "_text" || tier3Tag == "_name" || tier3Tag == "@name"){
				continue;
			}
			
			if(tier3Tag == element1Name){
				try{
					string elementName = null;
					elementName = GetValueFromTier3(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, 0) as string;
					// The write goes to node 0 under element1Value in the same tier 2 node, a
					// child of the node being enumerated.
					SetTier3Value(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, element1Value, 0, Resources.Load(elementName));
				}catch{
		
				}
				
				continue;
			}
			
			if(tier3Tag == element2Name){
				try{
					string elementName = null;
					elementName = GetValueFromTier3(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, 0) as string;
					SetTier3Value(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, element2Value, 0, Resources.Load(elementName));
				}catch{
		
				}
				
				continue;
			}
			
			// Each node in this tag's list is handed to the tier 4 pass with its position.
			try{
				foreach (object IDObject in (IEnumerable)tier3IDSelectHashTable.Value){
					SetTwoTier4ElementValues(xmlHashtable, element1Name, element1Value, element2Name, element2Value, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID);
					tier3ID++;
				}
			}catch{
			
			}
		}
	}
	
	/// <summary>
	/// Walks three tag/index steps from the root and then applies the same choice to each entry of
	/// the chosen tier 3 node. It is reached only through the tier 3 pass, whose try catches its
	/// failures.
	/// </summary>
	public virtual void SetTwoTier4ElementValues (Hashtable xmlHashtable, string element1Name, string element1Value, string element2Name, string element2Value, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID){
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
		
		foreach (DictionaryEntry tier4IDSelectHashTable in tier3NodeSelector){
			int tier4ID = 0;
			string tier4Tag = tier4IDSelectHashTable.Key as string;
			if(tier4Tag == "_text" || tier4Tag == "_name" || tier4Tag == "@name"){
				continue;
			}
			
			if(tier4Tag == element1Name){
				try{
					string elementName = null;
					elementName = GetValueFromTier4(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, 0) as string;
					// The write goes to node 0 under element1Value in the same tier 3 node.
					SetTier4Value(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, element1Value, 0, Resources.Load(elementName));
				}catch{
		
				}
				
				continue;
			}
			
			if(tier4Tag == element2Name){
				try{
					string elementName = null;
					elementName = GetValueFromTier4(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, 0) as string;
					SetTier4Value(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, element2Value, 0, Resources.Load(elementName));
				}catch{
		
				}
				
				continue;
			}
			
			// A failure here or deeper ends the walk of this tag's list only. The outer foreach
			// moves on to the next entry.
			try{
				foreach (object IDObject in (IEnumerable)tier4IDSelectHashTable.Value){
					SetTwoTier5ElementValues(xmlHashtable, element1Name, element1Value, element2Name, element2Value, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID);
					tier4ID++;
				}
			}catch{
			
			}
		}
	}
	
	/// <summary>
	/// Walks four tag/index steps and applies the same choice to each entry of the chosen tier 4
	/// node. Nodes under non-matching tags are passed to the tier 6 pass.
	/// </summary>
	public virtual void SetTwoTier5ElementValues (Hashtable xmlHashtable, string element1Name, string element1Value, string element2Name, string element2Value, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID){
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
		XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
		XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];
		
		foreach (DictionaryEntry tier5IDSelectHashTable in tier4NodeSelector){
			int tier5ID = 0;
			string tier5Tag = tier5IDSelectHashTable.Key as string;
			if(tier5Tag == "_text" || tier5Tag == "_name" || tier5Tag == "@name"){
				continue;
			}
			
			if(tier5Tag == element1Name){
				try{
					string elementName = null;
					elementName = GetValueFromTier5(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, 0) as string;
					// The write goes to node 0 under element1Value in the same tier 4 node.
					SetTier5Value(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, element1Value, 0, Resources.Load(elementName));
				}catch{
		
				}
				
				continue;
			}
			
			if(tier5Tag == element2Name){
				try{
					string elementName = null;
					elementName = GetValueFromTier5(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, 0) as string;
					SetTier5Value(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, element2Value, 0, Resources.Load(elementName));
				}catch{
		
				}
				
				continue;
			}
			
			// Each node in this tag's list is handed to the tier 6 pass with its position.
			try{
				foreach (object IDObject in (IEnumerable)tier5IDSelectHashTable.Value){
					SetTwoTier6ElementValues(xmlHashtable, element1Name, element1Value, element2Name, element2Value, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, tier5ID);
					tier5ID++;
				}
			}catch{
			
			}
		}
	}
	
	/// <summary>
	/// Walks five tag/index steps and pairs matching tags inside the chosen tier 5 node. It does
	/// not descend further, so tags nested deeper than six levels are never examined by the pass.
	/// Unlike the upper tiers, a failed pairing writes a message to the Unity console.
	/// </summary>
	public virtual void SetTwoTier6ElementValues (Hashtable xmlHashtable, string element1Name, string element1Value, string element2Name, string element2Value, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, string tier5Tag, int tier5ID){
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
		XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
		XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];
		XMLNodeList tier5NodeList = (XMLNodeList) tier4NodeSelector[tier5Tag];
		XMLNode tier5NodeSelector = (XMLNode) tier5NodeList[tier5ID];
		
		
		// No index counter is kept here, because nothing below this tier is visited.
		foreach (DictionaryEntry tier6IDSelectHashTable in tier5NodeSelector){
			string tier6Tag = tier6IDSelectHashTable.Key as string;
			if(tier6Tag == "_text" || tier6Tag == "_name" || tier6Tag == "@name"){
				continue;
			}
			
			if(tier6Tag == element1Name){
				try{
					string elementName = null;
					elementName = GetValueFromTier6(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, tier5ID, tier6Tag, 0) as string;
					// The write goes to node 0 under element1Value in the same tier 5 node,
					// replacing its text with the loaded asset or null.
					SetTier6Value(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, tier5ID, element1Value, 0, Resources.Load(elementName));
				}catch{
				// Only the element name is logged, and the caught exception itself is discarded.
				Debug.Log("ERROR WHILE TRYING TO SET " + element1Name);
				}
				
				continue;
			}
			
			if(tier6Tag == element2Name){
				try{
					string elementName = null;
					elementName = GetValueFromTier6(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, tier5ID, tier6Tag, 0) as string;
					SetTier6Value(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, tier5ID, element2Value, 0, Resources.Load(elementName));
				}catch{
		        // Same logging for the element2 pairing. The pass then continues with the next
		        // entry.
		        Debug.Log("ERROR WHILE TRYING TO SET " + element2Name);
				}
				
				continue;
			}
		}
	}

	public virtual void SetTwoTier7ElementValues (Hashtable xmlHashtable, object element1Name, object element1Value, object element2Name, object element2Value, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, string tier5Tag, int tier5ID, string tier6Tag, int tier6ID){
		

	}

	/// <summary>
	/// Counts the root table's keys, which is the number of distinct top-level tags plus any other
	/// keys the table holds, not the number of nodes.
	/// </summary>
	public virtual int GetTier1TagCount (Hashtable xmlHashtable){
		return xmlHashtable.Count;
	}
	
	public virtual int GetTier2TagCount (Hashtable xmlHashtable, string tier1Tag, int tier1ID){	
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];	
		
		return tier1NodeSelector.Count;
	}
	
	/// <summary>
	/// Entry count of the chosen tier 2 node, with the same meaning as GetTier2TagCount one level
	/// deeper.
	/// </summary>
	public virtual int GetTier3TagCount (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID){	
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];	
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];	
		
		return tier2NodeSelector.Count;
	}
	
	/// <summary>
	/// Entry count of the chosen tier 3 node after three tag/index steps.
	/// </summary>
	public virtual int GetTier4TagCount (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID){	
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];	
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];	
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];	
		
		return tier3NodeSelector.Count;
	}
	
	/// <summary>
	/// Entry count of the chosen tier 4 node after four tag/index steps.
	/// </summary>
	public virtual int GetTier5TagCount (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID){	
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];	
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];	
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];	
		XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
		XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];	
		
		return tier4NodeSelector.Count;
	}
	
	/// <summary>
	/// Entry count of the chosen tier 5 node after five tag/index steps.
	/// </summary>
	public virtual int GetTier6TagCount (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, string tier5Tag, int tier5ID){	
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];	
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];	
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];	
		XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
		XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];	
		XMLNodeList tier5NodeList = (XMLNodeList) tier4NodeSelector[tier5Tag];
		XMLNode tier5NodeSelector = (XMLNode) tier5NodeList[tier5ID];	
		
		return tier5NodeSelector.Count;
	}
	
	/// <summary>
	/// Number of nodes in the list under tier1Tag, that is, how many root siblings share that tag.
	/// Valid indexes run from 0 to Count - 1, and a missing tag gives a null list and a
	/// NullReferenceException.
	/// </summary>
	public virtual int GetTier1IDCount (Hashtable xmlHashtable, string tier1Tag){
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		return tier1NodeList.Count;
	}
	
	/// <summary>
	/// Number of tier2Tag nodes inside the chosen tier 1 node. This is the valid index range for
	/// the tier2ID arguments elsewhere.
	/// </summary>
	public virtual int GetTier2IDCount (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag){
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		
		return tier2NodeList.Count;
	}

	/// <summary>
	/// Number of tier3Tag nodes under the chosen tier 2 node. GetTier3ID uses it as its loop bound.
	/// </summary>
	public virtual int GetTier3IDCount (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag){
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		
		return tier3NodeList.Count;
	}
	
	/// <summary>
	/// Number of tier4Tag nodes under the chosen tier 3 node. GetTier4ID uses it as its loop bound.
	/// </summary>
	public virtual int GetTier4IDCount (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag){
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
			XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
			XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
				XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
				XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
					XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
				
				
		
		return tier4NodeList.Count;
	}
	
	/// <summary>
	/// Number of tier5Tag nodes under the chosen tier 4 node. GetTier5ID uses it as its loop bound.
	/// </summary>
	public virtual int GetTier5IDCount (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, string tier5Tag){
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
			XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
			XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
				XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
				XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
					XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
					XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];
					XMLNodeList tier5NodeList = (XMLNodeList) tier4NodeSelector[tier5Tag];
					
				
				
		
		return tier5NodeList.Count;
	}
	
	/// <summary>
	/// Number of tier6Tag nodes under the chosen tier 5 node, giving the valid range for tier6ID in
	/// GetValueFromTier6 and SetTier6Value.
	/// </summary>
	public virtual int GetTier6IDCount (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, string tier5Tag, int tier5ID, string tier6Tag){
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
		XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
		XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];
		XMLNodeList tier5NodeList = (XMLNodeList) tier4NodeSelector[tier5Tag];
		XMLNode tier5NodeSelector = (XMLNode) tier5NodeList[tier5ID];
		XMLNodeList tier6NodeList = (XMLNodeList) tier5NodeSelector[tier6Tag];
				
		return tier6NodeList.Count;
	}
	
	// get values
	public virtual object GetValueFromTier6 (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, string tier5Tag, int tier5ID, string tier6Tag, int tier6ID){
		// Walks six tag/index steps and returns the target node's "_text" entry without casting
		// it. If a SetTwo pass stored a loaded asset there, the result is that object, and an as
		// string cast by the caller gives null.
		object value = null;
		
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
		XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
		XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];
		XMLNodeList tier5NodeList = (XMLNodeList) tier4NodeSelector[tier5Tag];
		XMLNode tier5NodeSelector = (XMLNode) tier5NodeList[tier5ID];
		XMLNodeList tier6NodeList = (XMLNodeList) tier5NodeSelector[tier6Tag];
		XMLNode tier6NodeSelector = (XMLNode) tier6NodeList[tier6ID];
				
		value = tier6NodeSelector["_text"];
				
		return value;
	}
	
	/// <summary>
	/// Returns the "_text" entry of one root-level node. SetTwoTier1ElementValues reads node 0 this
	/// way to get a Resources path.
	/// </summary>
	public virtual object GetValueFromTier1 (Hashtable xmlHashtable, string tier1Tag, int tier1ID){
	
		object value = null;
		
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
			
		value = tier1NodeSelector["_text"];
				
		return value;
	
	}
	
	/// <summary>
	/// Returns the "_text" entry of the node reached by two tag/index steps.
	/// </summary>
	public virtual object GetValueFromTier2 (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID){
	
		object value = null;
		
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
			
		value = tier2NodeSelector["_text"];
				
		return value;
	
	}
	
	/// <summary>
	/// Returns the "_text" entry of the node reached by three tag/index steps.
	/// </summary>
	public virtual object GetValueFromTier3 (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID){
		object value = null;
		
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
				
		value = tier3NodeSelector["_text"];
				
		return value;
	}
	
	/// <summary>
	/// Returns the "_text" entry of the node reached by four tag/index steps.
	/// </summary>
	public virtual object GetValueFromTier4 (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID){
		
		object value = null;
		
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
		XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
		XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];
				
		value = tier4NodeSelector["_text"];
				
		return value;	
		
	}
	
	/// <summary>
	/// Returns the "_text" entry of the node reached by five tag/index steps.
	/// </summary>
	public virtual object GetValueFromTier5 (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, string tier5Tag, int tier5ID){
		
		object value = null;
		
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
		XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
		XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];
		XMLNodeList tier5NodeList = (XMLNodeList) tier4NodeSelector[tier5Tag];
		XMLNode tier5NodeSelector = (XMLNode) tier5NodeList[tier5ID];
				
		value = tier5NodeSelector["_text"];
				
		return value;	
		
	}
	
	// set values
	public virtual void SetTier1Value (Hashtable xmlHashtable, string tier1Tag, int tier1ID, object valueString){
		// Overwrites the "_text" entry of one root-level node. The value is typed object, so a
		// loaded asset can be stored in place of text, as the SetTwo pass does.
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];

		tier1NodeSelector["_text"] = valueString;
		
	}
	
	public virtual void SetTier2Value (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, object valueString){
		// Overwrites "_text" on the node two tag/index steps down. A bad tag or index throws to
		// the caller, since nothing here catches exceptions.
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];

		tier2NodeSelector["_text"] = valueString;
		
	}
	
	public virtual void SetTier3Value (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, object valueString){
		// Overwrites "_text" on the node three tag/index steps down. The SetTwo pass at tier 3
		// writes through this method.
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];

		tier3NodeSelector["_text"] = valueString;
		
	}
	
	public virtual void SetTier4Value (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, object valueString){
		// Overwrites "_text" on the node four tag/index steps down.
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
		XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
		XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];

		tier4NodeSelector["_text"] = valueString;
		
	}
	
	public virtual void SetTier5Value (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, string tier5Tag, int tier5ID, object valueString){
		// Overwrites "_text" on the node five tag/index steps down.
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
		XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
		XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];
		XMLNodeList tier5NodeList = (XMLNodeList) tier4NodeSelector[tier5Tag];
		XMLNode tier5NodeSelector = (XMLNode) tier5NodeList[tier5ID];

		tier5NodeSelector["_text"] = valueString;
		
	}
	
	public virtual void SetTier6Value (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, string tier5Tag, int tier5ID, string tier6Tag, int tier6ID, object valueString){
		// Overwrites "_text" on the node six tag/index steps down. The tier 6 SetTwo pass writes
		// through this method, and failures there are logged by that caller.
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
		XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
		XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];
		XMLNodeList tier5NodeList = (XMLNodeList) tier4NodeSelector[tier5Tag];
		XMLNode tier5NodeSelector = (XMLNode) tier5NodeList[tier5ID];
		XMLNodeList tier6NodeList = (XMLNodeList) tier5NodeSelector[tier6Tag];
		XMLNode tier6NodeSelector = (XMLNode) tier6NodeList[tier6ID];
		
		tier6NodeSelector["_text"] = valueString;
		
	}
		
	public virtual void SetTier4Name (Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, object valueString){
		// Writes the node's "@name" entry rather than "_text", so a later GetNameFromTier4 or
		// GetTier4ID on the same path sees the new value. A non-string value reads back there as
		// null and so never matches a search for it.
		XMLNodeList tier1NodeList = (XMLNodeList) xmlHashtable[tier1Tag];
		XMLNode tier1NodeSelector = (XMLNode) tier1NodeList[tier1ID];
		XMLNodeList tier2NodeList = (XMLNodeList) tier1NodeSelector[tier2Tag];
		XMLNode tier2NodeSelector = (XMLNode) tier2NodeList[tier2ID];
		XMLNodeList tier3NodeList = (XMLNodeList) tier2NodeSelector[tier3Tag];
		XMLNode tier3NodeSelector = (XMLNode) tier3NodeList[tier3ID];
		XMLNodeList tier4NodeList = (XMLNodeList) tier3NodeSelector[tier4Tag];
		XMLNode tier4NodeSelector = (XMLNode) tier4NodeList[tier4ID];

		tier4NodeSelector["@name"] = valueString;
		
	}

		public virtual void Main(){
	
	}
}
