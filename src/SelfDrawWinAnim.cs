/*
 * Plays a hand-and-tile reveal animation as a coroutine. The Part1 hand frames play first with the
 * tile face already set. In Part2 the tile stays hidden for the first four hand frames, a thunder
 * coroutine starts at the third, and the tile is revealed for the last three. Each frame lasts
 * m_tempo seconds, and the object hides itself one second after the hand disappears.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class SelfDrawWinAnim : MonoBehaviour 
{
	private const float m_tempo = 0.09f;

    public Sprite[] part1Sprites;
	public Sprite[] part2Sprites;
	public Sprite[] thunderSprites;

	private GameObject m_Anime_part1;
	private TileData m_Tile_part1;
	private Image m_Hand_part1;

	private GameObject m_Anime_part2;
	private TileData m_Tile_part2;
	private Image m_Hand_part2;
	private Image m_Thunder;

	void Awake()
	{
		// Expects children Part1 and Part2, each with Tile and HandFront, plus a Thunder image
		// under Part2.
		m_Anime_part1 = transform.Find ("Part1").gameObject;
		m_Tile_part1 = m_Anime_part1.transform.Find ("Tile").GetComponent<TileData>();
		m_Hand_part1 = m_Anime_part1.transform.Find ("HandFront").GetComponent<Image>();

		m_Anime_part2  = transform.Find ("Part2").gameObject;
		m_Tile_part2 = m_Anime_part2.transform.Find ("Tile").GetComponent<TileData>();
		m_Hand_part2 =  m_Anime_part2.transform.Find ("HandFront").GetComponent<Image>();
		m_Thunder = m_Anime_part2.transform.Find ("Thunder").GetComponent<Image>();
	}

	public IEnumerator Play(int tileID)
	{
		gameObject.SetActive(true);

		m_Anime_part1.SetActive(true);
		m_Anime_part2.SetActive(false);

		m_Tile_part1.TileID = tileID;
		m_Tile_part1.SetType (TileType.FRONT);
		AudioManager.instance.EffectSound_Play(EffectSound.Play_Drawn_01, false, 0, 0.8f);
		foreach (Sprite sp in part1Sprites) 
		{
			m_Hand_part1.sprite = sp;
			yield return new WaitForSeconds(m_tempo);
		}
		//準備翻牌
		yield return new WaitForSeconds(m_tempo);
		m_Anime_part1.SetActive(false);
		m_Anime_part2.SetActive(true);

		m_Hand_part2.gameObject.SetActive (true);
		m_Tile_part2.gameObject.SetActive(false);
		// part2Sprites is indexed directly, so it needs at least seven entries (0–6) across this
		// loop and the next.
		for(int i = 0; i<4; ++i)
		{
			if(i==2)
			{       
				AudioManager.instance.EffectSound_Play(EffectSound.Play_Drawn_02, false, 0, 0.8f);
				// Runs alongside the hand frames; about 1.45 s later (five more 0.09 s frames plus
				// 1 s) the object deactivates, which also stops this coroutine.
				StartCoroutine(PlayThunder());
			}
			m_Hand_part2.sprite =  part2Sprites[i];
			yield return new WaitForSeconds(m_tempo);
		}
		m_Tile_part2.gameObject.SetActive(true);


        m_Tile_part2.TileID = tileID;
        m_Tile_part2.SetType(TileType.FRONT);
		AudioManager.instance.EffectSound_Play(EffectSound.Vo_Win_Drawn, false, 0, 0.8f);
		for (int i = 4; i<7; ++i) 
		{
			m_Hand_part2.sprite =  part2Sprites[i];
			yield return new WaitForSeconds(m_tempo);
		}
		//離開
		m_Hand_part2.gameObject.SetActive(false);
		yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
	}

	IEnumerator PlayThunder()
	{
		foreach(Sprite sp in thunderSprites)
		{
			// A null entry in thunderSprites hides the image for that 0.1 s step.
			if(sp!=null)
				m_Thunder.gameObject.SetActive(true);
			else
				m_Thunder.gameObject.SetActive(false);
			m_Thunder.sprite = sp;
			yield return new WaitForSeconds(0.1f);
		}
	}
}
