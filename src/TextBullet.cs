/*
 * Scrolls queued text lines across the screen from right to left. Add queues strings only while a
 * red-money UI exists. Each Update pairs one queued string with an idle pooled Text, styles it by
 * the amount after '@', and tries to place it at a random height clear of moving lines. A placed
 * line tweens left and goes back to the pool when the tween ends. A line that can't be placed
 * stays on standby and is retried next frame.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class TextBullet : UIBase
{
    public static void AddBullet(string bullet)
    {
        UIManager.instance.GetUI<TextBullet>().Add(bullet);
        UIManager.instance.ShowUI<TextBullet>();
    }

    private Text m_bulletStandby = null;

    private Queue<string> m_bulletStringQueue = new Queue<string>();

    /// <summary>
    /// Pool of idle Text objects; while it is empty, queued strings wait.
    /// </summary>
    private Queue<Text> m_bulletIdleQueue = new Queue<Text>();
    private List<Text> m_bulletShootingQueue = new List<Text>();

    public int BulletCountMax = 50;

    public TextBullet() : base(Layer.Second)
    {
    }

    public override void init()
    {
        // Clones the "Text" template BulletCountMax times (50 by default), parents the clones
        // under this UI hidden, then destroys the template.
        for (int i = 0; i < BulletCountMax; i++)
        {
            m_bulletIdleQueue.Enqueue(Text.Instantiate(GetUIComponent<Text>("Text")));
        }

        foreach (var bullet in m_bulletIdleQueue)
        {
            bullet.transform.SetParent(this.UIGameObject.transform, false);
            bullet.gameObject.SetActive(false);
        }

        UnityEngine.Object.Destroy(GetUIComponent<Text>("Text").gameObject);
    }

    public void Add(string bullet)
    {
        // Strings are queued only while OfficialRedMoney or RotteryRedMoney exists; otherwise the
        // string is dropped and a log entry is written.
        if (UIManager.instance.IsUIExist<OfficialRedMoney>() || UIManager.instance.IsUIExist<RotteryRedMoney>())
        {
            m_bulletStringQueue.Enqueue(bullet);
        }
        else
        {
            DebugLog.Instance.AddRedMoney("TextBulletOnAddError:RedMoneyUnexist.");
        }
    }

    public override void Update(float dt)
    {
        // Pauses only when both conditions hold; while paused nothing is prepared or shot.
        if (UIManager.instance.GetUI<OfficialRedMoney>().isZeroAndWaitSomeTime() &&
            UIManager.instance.GetUI<RotteryRedMoney>().isSend)
        {
            DebugLog.Instance.AddRedMoney("TextBulletOnAddLog:現在為等待紅包0.8秒的時段: " + DateTime.Now);
            return;
        }
        if (m_bulletStandby == null)
        {
            if (m_bulletIdleQueue.Count > 0 && m_bulletStringQueue.Count > 0)
            {
                m_bulletStandby = CookingBullet(m_bulletStringQueue.Dequeue(), m_bulletIdleQueue.Dequeue());
            }
            else
            {
                return;
            }
        }
        // On failure the standby line is kept and tried again next frame at a new random height.
        if (TryShootBullet(m_bulletStandby))
        {
            DebugLog.Instance.AddRedMoney("TextBulletOnAddLog:彈幕射出: " + DateTime.Now);
            m_bulletStandby = null;
        }
    }

    private Text CookingBullet(string bulletString, Text text)
    {
        // Expects "text@amount". For example, "Hi@1200" shows "Hi" with amount 1200, which is size
        // 24 yellow. A string with no '@' or a non-integer tail makes int.Parse throw.
        int moneyIndex = bulletString.IndexOf('@');
        int money = int.Parse(bulletString.Substring(moneyIndex + 1));
        bulletString = bulletString.Substring(0, moneyIndex);

        text.text = bulletString;

        Action<int, Color> setText = (int s, Color c) => 
        {
            text.fontSize = s;
            text.color = c;
        };
        // Amount bands: below 5 is green at 28, below 1000 white at 18, below 5000 yellow at 24,
        // otherwise cyan at 36.
        if (money < 5)
        {
            setText(28, new Color(0.2f, 1, 0.2f));
        }
        else if (money < 1000)
        {
            setText(18, Color.white);
        }
        else if (money < 5000)
        {
            setText(24, new Color(1, 1, 0.2f));
        }
        else
        {
            setText(36, new Color(0, 1, 1));
        }
        return text;
    }

    private bool TryShootBullet(Text standbyBullet)
    {
        // Starts at x 640 with a random y from 0 to 250, and is rejected if its rect meets any
        // moving line.
        standbyBullet.rectTransform.anchoredPosition = new Vector2(640, UnityEngine.Random.Range(0f, 250f));
        foreach (var shootingBullet in m_bulletShootingQueue)
        {
            if (!IsNoOverLap(GetTextRect(standbyBullet), GetTextRect(shootingBullet)))
            {
                return false;
            }
        }
        standbyBullet.gameObject.SetActive(true);
        // The completion callback moves the line from the shooting list back to the idle pool and
        // hides it.
        standbyBullet.rectTransform.DoMoveX(-1950, 12, () =>
        {
            m_bulletShootingQueue.Remove(standbyBullet);
            m_bulletIdleQueue.Enqueue(standbyBullet);
            standbyBullet.gameObject.SetActive(false);
        }, Ease.Linear);
        m_bulletShootingQueue.Add(standbyBullet);
        return true;
    }

    private Rect GetTextRect(Text text)
    {
        return new Rect(text.rectTransform.anchoredPosition, new Vector2(text.preferredWidth, text.preferredHeight));
    }

    /// <summary>
    /// Treats x as a left edge and y as a top edge growing downward. The rects are apart when one
    /// lies wholly left, right, above or below the other. For example, rect1 at x 640 and rect2 at
    /// x 500, both 100 wide: rect2 ends at 600, which is less than 640, so the result is true.
    /// </summary>
    private bool IsNoOverLap(Rect rect1, Rect rect2)
    {
        return (rect2.x + rect2.width < rect1.x) || (rect2.y - rect2.height > rect1.y) 
            || (rect2.x > rect1.x + rect1.width) || (rect2.y < rect1.y - rect1.height);
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }
}
