using UnityEngine;

/// <summary>
/// One dog of the dig bonus. dogID picks which dog's look is shown; each action plays the state of
/// that name on the dog's animator.
/// </summary>
public class DoggySpine : MonoBehaviour
{
    public Animator animator;

    /// <summary>
    /// One look for each dog, by dog id.
    /// </summary>
    public GameObject[] looks;

    private int m_dogID;

    public int dogID
    {
        get { return m_dogID; }
        set
        {
            m_dogID = value;
            for (int i = 0; i < looks.Length; i++)
            {
                looks[i].SetActive(i == m_dogID);
            }
        }
    }

    public void Select()
    {
        animator.Play("Select");
    }

    public void Dig()
    {
        animator.Play("Dig");
    }

    public void Sleep()
    {
        animator.Play("Sleep");
    }

    public void Die()
    {
        animator.Play("Die");
    }
}
