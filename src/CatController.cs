using UnityEngine;

/// <summary>
/// The cat's toy play (CatStateAnima is the toy id while it plays, 0 when idle) and the bath foam.
/// </summary>
public class CatController : MonoBehaviour
{
	public int CatStateAnima;

	public void testplaytoy(int toyid)
	{
		CatStateAnima = toyid;
		GetComponent<AnimationController>().cat.Play("toy" + toyid);
		Invoke("EndPlayToy", 4f);
	}

	void EndPlayToy()
	{
		CatStateAnima = 0;
		GetComponent<AnimationController>().cat.Play("idle");
	}

	//去掉所有泡泡
	public void ClearAllPaoPao()
	{
		Transform bath = GameObject.Find("MainGame").transform.Find("AllGameObject/bath_room");
		foreach (bathepaomo paomo in bath.GetComponentsInChildren<bathepaomo>(true)) {
			paomo.ClearPaoPao();
		}
	}
}
