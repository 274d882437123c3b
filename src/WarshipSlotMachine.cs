/*
 * Drives the five reels of one spin. slotsSpin builds a SpinShow per reel and gives the
 * CurveSlotMachine, for each reel, a curve supplier and a sprite setter; it returns the coroutines
 * that Spin starts. Until the caller invokes the setResult handle, every reel loops with random
 * symbols. Once the result stacks arrive, each reel waits out its own delay, plays one loop curve
 * per remaining symbol and then its stop curve, while its sprites are drawn from its stack.
 * setResult also counts scatters inside the two chosen farms and pushes back later reels once a
 * farm holds two.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WarshipSlotMachine : MonoBehaviour
{
	public WarshipGameMain gamemain;
	public CurveSlotMachine slotMachine;
	/// <summary>
	/// Indexed by reel number in the stop handler, so it needs an entry for every reel that can
	/// stop on a counted scatter.
	/// </summary>
	public Warship_Scatter[] Scatters;
	public GameObject[] WildEffects;

	/// <summary>
	/// Indexed by the values symbleNum or SymbolRandom produce, so it must cover every one of them.
	/// </summary>
	[SerializeField]
	public Sprite[] symbols;

	public AnimationCurve start;
	public AnimationCurve loop;
	public AnimationCurve stop;
	public AnimationCurve delay;
	/// <summary>
	/// Swapped in as the loop curve of the reels after the listen index while a scatter listen
	/// runs.
	/// </summary>
	public AnimationCurve listenCurve;
	/// <summary>
	/// Lazily built cache behind SymbolAnims, holding one child list per reel.
	/// </summary>
	private ChildList<Image>[] m_symbleAnimation;
	public ChildList<Image>[] SymbolAnims
	{
		get
		{
			if (m_symbleAnimation == null)
			{
				// Sized from slotMachine.SlotCount on first access, so the slot machine must be
				// set up before any spin reads this.
				m_symbleAnimation = new ChildList<Image>[this.slotMachine.SlotCount];
				for (var i = 0; i< m_symbleAnimation.Length; i++)
				{
					m_symbleAnimation[i] = new ChildList<Image>(this.slotMachine.slots[i].rectTransform);
				}
				
			}
			return m_symbleAnimation;
		}
	}

    //五列 每列有五種圖樣
    private int[] order = new int[] { 5, 5, 5, 5, 5 };
    //十五格農場
    private List<int[]> FarmIndexList = new List<int[]>() {
       new int[15]{0,1,2,6,7,8,12,13,14,18,19,20,24,25,26},new int[15]{1,2,3,7,8,9,13,14,15,19,20,21,25,26,27},new int[15]{2,3,4,8,9,10,14,15,16,20,21,22,26,27,28},new int[15]{3,4,5,9,10,11,15,16,17,21,22,23,27,28,29}
    };
    public float startRate = 0.5f;
    /// <summary>
    /// Seconds each reel waits after the result arrives. With stopRate added per reel, the defaults
    /// give 2, 2.5, 3, 3.5 and 4 seconds for reels 0 to 4.
    /// </summary>
    public float stopDelay = 2f;
    public float stopRate = 0.5f;
    /// <summary>
    /// Extra wait per reel beyond the first reel that brings a farm to two scatters, added in
    /// setResult.
    /// </summary>
    public float listenDelay = 2f;
    public float scater = 0.1f;


    /// <summary>
    /// Builds per-reel state and closures for one spin and returns slotMachine.Spin's coroutines.
    /// The two out handles are the only way to feed in the result or hurry the stop, and both close
    /// over the same spinshows array.
    /// </summary>
    private System.Collections.IEnumerator[] slotsSpin(System.Action onEnd, out System.Action<Stack<int>[]> setResult, out System.Action allStop)
    {
        float speed = startRate;
	    // Copied at spin start so field changes during a spin don't affect it; the base delays
	    // below are computed once, before any result exists.
	    float stopDelay = this.stopDelay;
		float stopRate = this.stopRate;
		float listenDelay = this.listenDelay;
	    SpinShow[] spinshows;
	    Stack<int>[] result = default(Stack<int>[]);
	    var time = Time.time;
	    // -1 means no reel has yet brought a farm to two scatters; otherwise it holds the first
	    // reel that did.
	    int isListenIndex = -1;

	    List<float> runStaopDelayTime = new List<float> { 0f, 1f , 2f , 3f , 4f , 5f };

	    allStop = () =>
        {
            stopDelay = stopRate = 0f;
        };
	    // Five entries for slots 0 to 4; the loop below indexes this array by slot up to
	    // SlotCount, so SlotCount must not exceed five.
	    spinshows = new SpinShow[] {
            new SpinShow { count = 6, loop = this.loop, stop = stop,scater = this.scater, slotidx = 0},
            new SpinShow { count = 6, loop = this.loop, stop = stop,scater = this.scater, slotidx = 1},
            new SpinShow { count = 6, loop = this.loop, stop = stop,scater = this.scater, slotidx = 2},
            new SpinShow { count = 6, loop = this.loop, stop = stop,scater = this.scater, slotidx = 3},
            new SpinShow { count = 6, loop = this.loop, stop = stop,scater = this.scater, slotidx = 4},
	    };

	    Func<AnimationCurve>[] getCurves = new Func<AnimationCurve>[slotMachine.SlotCount];
	    Action<bool, Transform>[] effects = new Action<bool, Transform>[slotMachine.SlotCount];
        // Set when some reel gets extra listen delay; read by the curve suppliers and cleared by
        // allStop.
        bool isListen = false;
	    
	    // Takes one stack of symbol values per reel, top first. spinResult needs at least five
	    // stacks because every SpinShow takes spinResult[j].
	    setResult = spinResult =>
	    {
            // Entries 0 and 1 select which rows of FarmIndexList are the two active farms.
            int[] Farms = gamemain.getFarmIDx();//取得該局各農場index位置

		    int ScatterCount = 0;
            int rightScatterCount = 0;

		    for (var i = 0; i < spinResult.Length; i++)
            {
                // ToArray lists the stack in pop order, so k = 0 is the symbol popped first.
                var idx = spinResult[i].ToArray();
                //已知i輪有了結果
				for (var j = 0; j < spinshows.Length; j++)
				{
				    //改結果
                    spinshows[j].result = spinResult[j];
                    var test = spinResult[j].ToArray();
                    // Setting starttime starts each reel's delay clock; before this it is
                    // float.MaxValue and the reel keeps looping.
                    spinshows[j].starttime = Time.time;
				}
				for(var k= 0 ; k<idx.Length ; k++){
                    // 21 is the symbol value this code counts as a scatter.
                    if(idx[k] == 21)
                    {
                            // Turns reel and pop position back into a flat cell index: six cells
                            // per reel, with the first popped being the sixth. Example: reel 2 and
                            // k = 0 give 2*6 + 5 = 17.
                            int ConPos = i * 6 + (5 - k);
                            // Each farm lists 15 cells, three consecutive rows in each reel; each
                            // farm is the previous one shifted down by one cell.
                            int FrmMultiIDx = FarmIndexList[0].Length;//檢查每個農場可以出現Scatter格數
                                for(int m = 0 ; m < FrmMultiIDx ; m++)
                                {
                                var test2 = ConPos;
                                var test3 = FarmIndexList[Farms[0]][m];
                                // A cell that lies in both farms counts only for the first,
                                // because of the else.
                                if ( test2 == test3 )
                                {
                                    // Reels 0 to 2 always add to the count. Reel 3 adds only if
                                    // the farm already has one. A scatter on reel 4 never adds but
                                    // still records its cell.
                                    if (i < 3)
                                    {
                                        ScatterCount++;
                                    }
                                    else if (i == 3 )
                                    {
                                        if(ScatterCount > 0){
                                            ScatterCount++;
                                        }
                                    }
                                    // If several cells match on this reel, the last match wins.
                                    spinshows[i].ScatterListenFarm = 0;
                                    spinshows[i].ScatterNum = ConPos;
                                }
                                else if (ConPos == FarmIndexList[Farms[1]][m])
                                {
                                    if (i < 3)
                                    {
                                        rightScatterCount++;
                                    }
                                    else if (i == 3)
                                    {
                                        if (rightScatterCount > 0)
                                        {
                                            rightScatterCount++;
                                        }
                                    }
                                    spinshows[i].ScatterListenFarm = 1;
                                    spinshows[i].ScatterNum = ConPos;

                                }
                            }

                    }
                }
                // Counts are cumulative, so each reel stores the totals up to and including
                // itself.
                spinshows[i].FirFarmScatter = ScatterCount;
                spinshows[i].SecFarmScatter = rightScatterCount;

                // Only the first reel to reach two in either farm becomes the listen index.
                if (ScatterCount >= 2 || rightScatterCount >= 2 )
                {
                    if (isListenIndex == -1)
                    {
                        isListenIndex = i;
                    }
                }
            }

            if(isListenIndex != -1)
                for (var i = 0; i < spinshows.Length; i++)
		        {
		            if (i > isListenIndex)
		            {
		                    // Later reels are pushed back step by step. With listenDelay 2 and
		                    // listen index 1, reels 2, 3 and 4 gain 2, 4 and 6 seconds on top of
		                    // their stop delay.
		                    spinshows[i].delay += listenDelay * (i - isListenIndex);
                            isListen = true;
		            }
		        }
        };

        // Zeroes every reel's delay so each stops at its next curve request once a result is set,
        // and ends the listen effect.
        allStop = () =>
        {
            for (var i = 0; i < spinshows.Length; i++)
            {
                spinshows[i].delay = 0;
            }
            isListen = false;
        };
		for (var i = 0; i < slotMachine.SlotCount; i++)
		{
			var spinshow = spinshows[i];
			// The default stop delay 2 and rate 0.5 give reel 3 a delay of 3.5 seconds, counted
			// from the starttime that setResult sets.
			spinshow.delay += stopDelay + i*stopRate;
			var childlist = this.SymbolAnims[i];
			var slotidx = i;
			// Default stop sound; the stop handler below may replace it.
			int audionum = 160006;
			// This reel's curve supplier fills it and its effect calls it, so the effect needs the
			// supplier to have run at least once.
			Func<int> symbolgetter = null;
			getCurves[i] = () =>
			{
				// Advancing the SpinShow also swaps in the symbol source that matches the returned
				// curve.
				var spincurve = spinshow.Get(out symbolgetter);
				// Only the stop curve triggers the scatter display and the stop sound.
				if (spincurve == this.stop)
				{
				    // Reels 0 and 1 show any recorded scatter.
				    if (slotidx <= 1 && spinshow.ScatterNum != -1)
                    {
                        Scatters[slotidx].setScatterIndex(spinshow.ScatterNum, false , 0 , 4f);
                        audionum = 160007;
                    }
                    else if( spinshow.ScatterNum != -1 )
                    {
                        if ( slotidx == 2)
                        {
                            
                            Scatters[slotidx].setScatterIndex(spinshow.ScatterNum, false, 0, 4f);
                            // && binds tighter than ||, so this checks the count of whichever farm
                            // the scatter belongs to.
                            if (spinshow.ScatterListenFarm == 0 && spinshow.FirFarmScatter > 2 || spinshow.ScatterListenFarm == 1 && spinshow.SecFarmScatter > 2)
                            {
                                audionum = 160008;
                            }
                            else
                                audionum = 160007;

                        }
                        else if ( slotidx == 3)
                        {
                            // Reel 3 shows its scatter only if that farm already has at least one.
                            if (spinshow.ScatterListenFarm == 0 && spinshow.FirFarmScatter >= 1 || spinshow.ScatterListenFarm == 1 && spinshow.SecFarmScatter >= 1)
                            {
                               
                                // Unlike reel 2, this checks both farms' counts, not just the
                                // scatter's own farm.
                                if (spinshow.FirFarmScatter > 2 || spinshow.SecFarmScatter > 2)
                                {
                                    audionum = 160008;
                                }
                                else
                                    audionum = 160007;

                                Scatters[slotidx].setScatterIndex(spinshow.ScatterNum, false, 0, 4f);
                            }
                            else
                                audionum = 160006;
                        }
                        else if ( slotidx == 4)
                        {
                            // Reel 4 needs two already in its farm, because a reel 4 scatter never
                            // adds to the count.
                            if (spinshow.ScatterListenFarm == 0 && spinshow.FirFarmScatter >= 2 || spinshow.ScatterListenFarm == 1 && spinshow.SecFarmScatter >= 2)
                            {
                                audionum = 160008;
                                Scatters[slotidx].setScatterIndex(spinshow.ScatterNum, false, 0, 4f);
                            }
                            else
                                audionum = 160006;
                        }
                        else
                        { 
                            audionum = 160006;
                        }
                    }
                    else
                    { 
                        audionum = 160006;
                    }

                    AudioManager.instance.EffectSound_Play(audionum, 0.8f, false , 0f );
                    
                }
                else if (spincurve == null)
                {
                    //Scatter listen
                    if (isListen && slotidx >= isListenIndex)
                    {
                        // A null curve means the reel has finished. Each finished reel at or past
                        // the listen index switches the later reels to listenCurve and plays the
                        // listen sound once per switched reel, except when it is the last reel.
                        for ( int k = spinshows.Length-1 ; k > isListenIndex ; k--)
                        {
                            spinshows[k].loop = this.listenCurve;
                            if ( slotidx != spinshows.Length - 1 )
                                AudioManager.instance.EffectSound_Play(160010, 0.8f, false, 0f );
                        }
                    }
                }
				return spincurve;
			};
			effects[i] = (bool isDown , Transform t) =>
			{
				// Sets the sprite of the Image under t from symbolgetter: a random symbol while
				// looping, the mapped result once the reel is stopping.
				childlist[t].sprite = this.symbols[symbolgetter()];
			};
		}
		return slotMachine.Spin(getCurves, effects, onEnd);
	}

	/// <summary>
	/// Plays the start sound, then starts every reel coroutine; the caller must later call
	/// setResult for the reels to stop.
	/// </summary>
	public void Spin(System.Action onEnd, out System.Action<Stack<int>[]> setResult, out System.Action allStop)
	{
		AudioManager.instance.EffectSound_Play(160005, 0.8f , false , 0.0f);
		var coroutines = slotsSpin(onEnd, out setResult, out allStop);
		foreach (var coroutine in coroutines)
		{
			StartCoroutine(coroutine);
		}
	}
	/// <summary>
	/// Spin without callbacks; the handles are discarded, so nothing can set a result for this
	/// spin.
	/// </summary>
	public void Spin()
	{
	    System.Action allStop;
	    System.Action<Stack<int>[]> setResult;
		var coroutines = slotsSpin(() => {  }, out setResult , out allStop );
		foreach (var coroutine in coroutines)
		{
			StartCoroutine(coroutine);
		}
	}

    public void SymbolAnimPlay(int[] num)
    {
    }
    public void SymbolAnimStop(int[] num)
    {
    }

	/// <summary>
	/// Per-reel spin state that hands out curves one at a time, together with the matching symbol
	/// source.
	/// </summary>
	public class SpinShow
	{
		public AnimationCurve loop;
        public AnimationCurve stop;
        public Stack<int> result;
		/// <summary>
		/// Gives random symbols from 1 to 12 while no result is known.
		/// </summary>
		private SymbolRandom m_random = new SymbolRandom(1,13);
		public float starttime = float.MaxValue;
        public float mystery = float.MaxValue;
        public bool mysteryAudio = true;
		/// <summary>
		/// Set once the stop sequence has been queued; after that Gets yields only null.
		/// </summary>
		private bool isend;
		public int ScatterNum = -1;
		/// <summary>
		/// Seconds after starttime before the result sequence is queued; the stop delay plus any
		/// listen delay.
		/// </summary>
		public float delay;
		public int count;
        public int ScatterListenFarm = -1;
        public int FirFarmScatter = -1;
        public int SecFarmScatter = -1;
        public float scater;
        public bool FinalAudio;
        public int slotidx = -1;
        public bool listenAudio = false;
        private int random;
        
        //first farm = 0;
        // second farm = 1;
        public AnimationCurve Get(out Func<int> symbolgetter)
		{
			if (Time.time - this.starttime > this.delay && this.result != null && !isend)
			{
				this.tempCurves.Clear();
			}
			if (this.tempCurves.Count == 0)
			{
				this.tempCurves = new Queue<AnimationCurve>(this.Gets(out this.tempSymbolgetter));
			}
			symbolgetter = this.tempSymbolgetter;
			if (this.tempCurves.Count > 0)
				return this.tempCurves.Dequeue();
			return null;
		}

        

		/// <summary>
		/// Maps result symbol values to sprite indices; a value outside its 23 entries throws.
		/// </summary>
		private int[] symbleNum = new int[] {0,1,2,3,4,5,6,7,8,9,10,11,0,0,0,0,0,0,0,0, 12,13,14};
		public Queue<AnimationCurve> tempCurves = new Queue<AnimationCurve>();
		private Func<int> tempSymbolgetter;
		/// <summary>
		/// With a result of six symbols, this yields six loop curves and then stop, and the getter
		/// pops one symbol per call, returning 0 once the stack is empty.
		/// </summary>
		public AnimationCurve[] Gets(out Func<int> symbolgetter)
		{
		    var curves = new List<AnimationCurve>();
			if (isend)
			{
				curves.Add(null);
				symbolgetter = () =>
				{
					return 0;
				};
			}
			else if (Time.time - this.starttime > this.delay && this.result != null)
			{
				for (int i = 0; i < this.result.Count; i++)
				{
					curves.Add(this.loop);
				}
				curves.Add(this.stop);
				symbolgetter = () =>
				{
					return this.result.Count > 0 ? symbleNum[this.result.Pop()] : 0;
				};
				isend = true;

            }
			else
			{
				// Still waiting: one loop curve at a time, so Get re-checks the delay after each
				// pass.
				curves.Add(this.loop);
				symbolgetter = () =>
				{
					return m_random.Get();
				};
			}
		    return curves.ToArray();
		}
	}

	/// <summary>
	/// Random symbol source that repeats each drawn symbol before drawing again.
	/// </summary>
	public class SymbolRandom
	{
		int min, max;
        public SymbolRandom(int min , int max)
		{
			this.min = min;
			this.max = max;
		}
        Stack<int> sameSymbol;
		int symbol;
		private int[] symbleNum = new int[] { 0,1,2,3,4,5,6,7,8,9,10,11,0,0,0,0,0,0,0,0, 12,13,14 };
		public int Get(bool isDown = false , Stack<int> result = null)
		{
			if(sameSymbol == null || sameSymbol.Count == 0){
				// Random.Range with ints excludes max, so draws fall from min to max-1. The check
				// below passes for each draw, so the same symbol is popped three times before a
				// new draw.
				symbol = UnityEngine.Random.Range(min, max);
				sameSymbol = new Stack<int>();
				sameSymbol.Push(symbol);
				if(symbol != max){
					sameSymbol.Push(symbol);
					sameSymbol.Push(symbol);
				}
			}
			// Without isDown or a result, this returns the repeated random symbol. With a result,
			// it maps the result's next value through symbleNum, or returns 0 once the result is
			// empty.
			if (!isDown)
			    return sameSymbol.Pop();
		    else if (result == null)
		        return sameSymbol.Pop();

		    else if (result.Count == 0)
            {
                return 0;
		    }
                return symbleNum[result.Pop()];
		}
	}
}
