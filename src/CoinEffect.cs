/*
 * Animates a coin counter: the label counts to or from moneyCountTotal while coin sprites fly
 * between upper and lower anchors and this object. Init must be called first to set the amount,
 * direction and anchors; OnEnable resets the spawn timer, so the first coins appear on the first
 * frame.
 */
using System;
using UnityEngine;

public class CoinEffect : MonoBehaviour
{
	public GameObject coinPrefab;

	private UILabel textCoin;

	private float time;

	private float totalTime;

	private int coinCount;

	private int moneyCount;

	private Transform transformUpper;

	private Transform transformLower;

	private bool isShowUpper;

	private bool isShowLower;

	private int moneyCountTotal = 10000;

	public int maxCoinCount = 8;

	public float timeCoinLast = 2.1f;

	private bool isAdding = true;

	private void Awake()
	{
		this.textCoin = this.transform.Find("Label").GetComponent<UILabel>();
	}

	public void DisposeCoinX()
	{
		// Fade finish callback: destroys the coin whose tween just ended, found via
		// UITweener.current.
		UnityEngine.Object.Destroy(UITweener.current.gameObject);
	}

	public void Init(bool isDismissSelf, int moneyTotal, float time, bool isAdding, Transform transformUpper, Transform transformLower, bool isShowUpper, bool isShowLower)
	{
		this.moneyCountTotal = moneyTotal;
		this.timeCoinLast = time;
		this.isAdding = isAdding;
		this.transformUpper = transformUpper;
		this.transformLower = transformLower;
		this.isShowLower = isShowLower;
		this.isShowUpper = isShowUpper;
		this.totalTime = 0f;
	}

	private void OnEnable()
	{
		this.coinCount = 0;
		this.time = 0f;
	}

	private void ShowCoinX(bool upper)
	{
		GameObject coin = UnityEngine.Object.Instantiate(this.coinPrefab) as GameObject;
		coin.transform.parent = this.transform;
		coin.transform.rotation = Quaternion.identity;
		coin.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
		TweenPosition move = coin.GetComponent<TweenPosition>();
		move.enabled = true;
		if (this.isAdding)
		{
			move.from = (upper ? this.transformUpper.localPosition : this.transformLower.localPosition);
			// When adding, coins fly from the anchor to 50 units left of this object; otherwise
			// they fly the reverse way.
			move.to = this.transform.localPosition - new Vector3(50f, 0f, 0f);
		}
		else
		{
			move.to = (upper ? this.transformUpper.localPosition : this.transformLower.localPosition);
			move.from = this.transform.localPosition - new Vector3(50f, 0f, 0f);
		}
		move.duration = 0.5f;
		move.ResetToBeginning();
		move.PlayForward();
		TweenAlpha fade = coin.GetComponent<TweenAlpha>();
		fade.enabled = true;
		fade.duration = 0.1f;
		// The fade starts at 0.4 and lasts 0.1, so it ends with the 0.5 move.
		fade.delay = 0.4f;
		fade.ResetToBeginning();
		fade.PlayForward();
		fade.AddOnFinished(this.DisposeCoinX);
	}

	private void Update()
	{
		this.totalTime += Time.deltaTime;
		// The count finishes 0.5 seconds before timeCoinLast. For example, 10000 over 2.1 reaches
		// the full amount at 1.6 seconds and shows 5000 at 0.8.
		float value = this.totalTime / (this.timeCoinLast - 0.5f);
		this.moneyCount = (int)(this.moneyCountTotal * Mathf.Clamp01(value));
		if (!this.isAdding)
		{
			this.moneyCount = this.moneyCountTotal - this.moneyCount;
		}
		this.textCoin.text = " " + this.moneyCount;
		this.time -= Time.deltaTime;
		if (this.time < 0f && this.coinCount < this.maxCoinCount)
		{
			// A batch spawns every 0.15 seconds, up to maxCoinCount batches, with one coin per
			// enabled anchor.
			this.time = 0.15f;
			this.coinCount++;
			if (this.isShowUpper)
			{
				this.ShowCoinX(true);
			}
			if (this.isShowLower)
			{
				this.ShowCoinX(false);
			}
		}
	}
}
