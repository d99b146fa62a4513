/*
 * Short message dialog: the first line of the text goes to label and up to three more go to
 * labelSp. labelSp and the backing sprite are resized to match, e.g. three lines in all give
 * heights 60 and 50, and a single line hides labelSp. The dismiss callback is added to the
 * controller's OnBringInComplete, keeping existing handlers. Only the particle at particleIndex
 * may stay on, and only above Medium quality.
 */
using UnityEngine;
using System;

public class DialogText : UIDialog
{
    public UILabel label;
    public UILabel labelSp;
    public UISprite sprite;
    public GameObject[] particle;


    public void Setup(string str, int particleIndex, Action<ControlStateController> dismiss)
    {
        int num = 0;
        string[] array = str.Split('\n');
        label.text = array[0];
        num = array.Length;
        if (num == 1)
        {
            labelSp.gameObject.SetActiveRecursively(false);
        }
        else if (num == 2)
        {
            labelSp.text = array[1];
            labelSp.SetDimensions(labelSp.width, 30);

            sprite.SetDimensions(sprite.width, 30);
        }
        else if (num == 3)
        {
            labelSp.text = array[1] + "\n" + array[2];
            labelSp.SetDimensions(labelSp.width, 60);

            sprite.SetDimensions(sprite.width, 50);
        }
        else if (num == 4)
        {
            labelSp.text = array[1] + "\n" + array[2] + "\n" + array[3];
            labelSp.SetDimensions(labelSp.width, 90);

            sprite.SetDimensions(sprite.width, 75);
        }

        controller.OnBringInComplete = (Action<ControlStateController>)Delegate.Combine(controller.OnBringInComplete, dismiss);

        for (int i = 0; i < particle.Length; i++)
        {
            if (i != particleIndex)
            {
                particle[i].SetActiveRecursively(false);
            }
            else
            {
                if (QualityManager.CurrentQuality <= QualityManager.Quality.Medium)
                {
                    particle[i].SetActiveRecursively(false);
                }
            }
        }
    }
}
