/*
 * A floating soul that drifts upward under negative gravity while swinging left and right at 0.6
 * units per second, reversing every 0.3 seconds; when it is reused it takes a random colour and
 * sound.
 */
using UnityEngine;

public class Soul : MonoBehaviour {

    bool created;
    int soulType;

    float speedX = 0.6f;
    Rigidbody2D myRigidBody;
    Vector2 movement;

    void OnEnable()
    {
        // created is still false on the first enable, so the first activation gets no colour or
        // sound; later enables do.
        this.activateSoulUp();
        created = true;
        myRigidBody = GetComponent<Rigidbody2D>();

    }

    void Update()
    {
        this.movementBubble();

    }

    public void movementBubble()
    {
        movement = new Vector2(speedX, GetComponent<Rigidbody2D>().velocity.y);
        myRigidBody.velocity = movement;
    }

    public void activateSoulUp()
    {
        randomGenerator();

        InvokeRepeating("changeDirection", 0f, 0.3f);

        GetComponent<Rigidbody2D>().gravityScale = -0.6f;
    }

    public void randomGenerator()
    {
        if (!created) return;

        // Integer Random.Range excludes the upper bound, so the result is 1, 2 or 3.
        soulType = Random.Range(1, 4);

        switch (soulType)
        {
            case 1:
                GetComponent<SpriteRenderer>().color = Color.white;
                SoundEffects.Instance.playSoulSoundA();
                break;
            case 2:
                GetComponent<SpriteRenderer>().color = Color.cyan;
                SoundEffects.Instance.playSoulSoundB();
                break;
            case 3:
                GetComponent<SpriteRenderer>().color = Color.green;
                SoundEffects.Instance.playSoulSoundC();
                break;
        }

    }


    public void changeDirection()
    {
        speedX = speedX * -1;
    }

    public void deactivate()
    {
        // This is the only path that cancels the repeating direction flip started in
        // activateSoulUp.
        CancelInvoke("changeDirection");
        gameObject.SetActive(false);
    }
}
