/*
 * Holds two long values, from and to, behind plain getters and setters; nothing here checks their
 * order.
 */
using Sw8Share;
using UnityEngine;

public class GameActivityTimeContainer
{
    private long from;
    private long to;

    public long getFrom()
    {
        return this.from;
    }

    public void setFrom(long from)
    {
        this.from = from;
    }

    public long getTo()
    {
        return this.to;
    }

    public void setTo(long to)
    {
        this.to = to;
    }
}
