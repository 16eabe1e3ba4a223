/*
 * Abstract placement strategy: each subclass fills a given pipe segment with items.
 */
using UnityEngine;

public abstract class PipeItemGenerator : MonoBehaviour {

	//アイテムを生成する
	public abstract void GenerateItem (PipeScript pipe);
}
