/// <summary>
/// Item that adds an animation id to ItemBasic. Its constructor copies the basic fields but leaves
/// animationId null.
/// </summary>
public class ItemAnimationCard : ItemBasic
{
    private string animationId;

    public ItemAnimationCard(ItemBasic basic)
        : base(basic)
    {
    }

    public string getAnimationId()
    {
        return animationId;
    }

    public void setAnimationId(string animationId)
    {
        this.animationId = animationId;
    }
}
