/*
 * Draws a date and time as ten sprite digits in the order day, month, hour, minute. Slots 2 and 7
 * hold fixed separator sprites. Sprites load once into a static array shared by all instances.
 * Awake builds the child renderers hidden, and SetDate fills in and shows them.
 */
using System;
using UnityEngine;

public class Timestamp : MonoBehaviour
{
    static Sprite[] sprites;
    SpriteRenderer[] numbers = new SpriteRenderer[10];

    void Awake()
    {
        LoadSprites();
        var pos = Vector3.zero;
        for (int i = 0; i < 10; i++)
        {
            var obj = new GameObject(i.ToString(), typeof(SpriteRenderer));
            obj.layer = gameObject.layer;
            obj.transform.parent = transform;
            obj.transform.localPosition = pos;
            var sr = obj.GetComponent<SpriteRenderer>();
            numbers[i] = sr;
            // Sprites 0 to 9 are used directly as digit values by SetDate. Slot 2 gets sprite 11
            // and slot 7 gets sprite 10.
            sr.sprite = sprites[i == 2 ? 11 : i == 7 ? 10 : 0];
            // Each slot steps 5 units to the right, except 4 after each separator and 8 after slot
            // 4, which leaves a gap between the date and the time.
            pos.x += i == 2 ? 4 : i == 4 ? 8 : i == 7 ? 4 : 5;
        }
        Clear();
    }

    public void Clear()
    {
        foreach (var num in numbers)
            num.enabled = false;
    }

    public void SetDate(DateTime value)
    {
        foreach (var num in numbers)
            num.enabled = true;
        // For 25 March, 14:07, the slots show 2 5, 0 3, 1 4 and 0 7. Slots 2 and 7 keep their
        // separators.
        numbers[0].sprite = sprites[value.Day / 10];
        numbers[1].sprite = sprites[value.Day % 10];
        numbers[3].sprite = sprites[value.Month / 10];
        numbers[4].sprite = sprites[value.Month % 10];
        numbers[5].sprite = sprites[value.Hour / 10];
        numbers[6].sprite = sprites[value.Hour % 10];
        numbers[8].sprite = sprites[value.Minute / 10];
        numbers[9].sprite = sprites[value.Minute % 10];
    }

    private void LoadSprites()
    {
        // Loaded once per run, and every later Timestamp reuses the array.
        if (sprites != null)
            return;
        sprites = Resources.LoadAll<Sprite>("Graphics/Interface/File System/num-8pt");
    }
}
