// Stand-in for DOTween's UI module (DG.Tweening): tweens on Text, Image, CanvasGroup, RectTransform
// and ScrollRect. DOText types the new text in progressively.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum ScrambleMode
    {
        None,
        All,
        Uppercase,
        Lowercase,
        Numerals,
        Custom
    }

    public static class DOTweenModuleUI
    {
        private static readonly System.Random scrambleRandom = new System.Random();

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = 0f;
            return Shortcut.Make(target, duration, () => start = target.alpha,
                p => target.alpha = Shortcut.Lerp(start, endValue, p));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = Mathf.Clamp01(endValue);
            float start = 0f;
            return Shortcut.Make(target, duration, () => start = target.fillAmount,
                p => target.fillAmount = Shortcut.Lerp(start, endValue, p));
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color start = Color.white;
            return Shortcut.Make(target, duration, () => start = target.color,
                p => target.color = Shortcut.Lerp(start, endValue, p));
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 start = Vector2.zero;
            return Shortcut.Make(target, duration, () => start = target.sizeDelta, p =>
            {
                Vector2 size = Shortcut.Lerp(start, endValue, p);
                target.sizeDelta = snapping ? new Vector2((float)Math.Round(size.x), (float)Math.Round(size.y)) : size;
            });
        }

        public static Tweener DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return Shortcut.Make(target, duration, () => start = target.verticalNormalizedPosition, p =>
            {
                float value = Shortcut.Lerp(start, endValue, p);
                target.verticalNormalizedPosition = snapping ? (float)Math.Round(value) : value;
            });
        }

        // Writes endValue over the text a character at a time; the part not yet written shows the
        // rest of the old text, or random characters with a scramble mode. With richTextEnabled tags
        // are copied whole and don't count as characters.
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true,
            ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            if (endValue == null)
                endValue = string.Empty;
            string start = string.Empty;
            int visibleLength = VisibleLength(endValue, richTextEnabled);
            Tweener tween = Shortcut.Make(target, duration, () => start = target.text ?? string.Empty, p =>
            {
                int shown = (int)Math.Round(visibleLength * p);
                if (shown >= visibleLength)
                {
                    target.text = endValue;
                    return;
                }
                StringBuilder text = new StringBuilder(Prefix(endValue, shown, richTextEnabled));
                if (scrambleMode != ScrambleMode.None)
                {
                    string chars = ScrambleChars(scrambleMode, scrambleChars);
                    for (int i = shown; i < visibleLength; i++)
                        text.Append(chars[scrambleRandom.Next(chars.Length)]);
                }
                else if (start.Length > shown)
                {
                    text.Append(start, shown, start.Length - shown);
                }
                target.text = text.ToString();
            });
            // This stub gives DOText a fixed linear ease. DOTween's own DOText sets no ease, so it
            // keeps the default ease type.
            tween.ease = p => p;
            return tween;
        }

        private static int VisibleLength(string text, bool richText)
        {
            int count = 0;
            for (int i = 0; i < text.Length; i++)
            {
                int tagEnd = richText ? TagEnd(text, i) : -1;
                if (tagEnd >= 0)
                    i = tagEnd;
                else
                    count++;
            }
            return count;
        }

        private static string Prefix(string text, int visibleCount, bool richText)
        {
            int count = 0;
            int i = 0;
            while (i < text.Length)
            {
                int tagEnd = richText ? TagEnd(text, i) : -1;
                if (tagEnd >= 0)
                {
                    i = tagEnd + 1;
                    continue;
                }
                if (count == visibleCount)
                    break;
                count++;
                i++;
            }
            return text.Substring(0, i);
        }

        // The index of the '>' closing a tag that opens at i, or -1.
        private static int TagEnd(string text, int i)
        {
            if (text[i] != '<')
                return -1;
            return text.IndexOf('>', i + 1);
        }

        private static string ScrambleChars(ScrambleMode mode, string custom)
        {
            const string upper = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            const string lower = "abcdefghijklmnopqrstuvwxyz";
            const string digits = "0123456789";
            switch (mode)
            {
                case ScrambleMode.Uppercase:
                    return upper;
                case ScrambleMode.Lowercase:
                    return lower;
                case ScrambleMode.Numerals:
                    return digits;
                case ScrambleMode.Custom:
                    return string.IsNullOrEmpty(custom) ? upper + lower + digits : custom;
                default:
                    return upper + lower + digits;
            }
        }
    }
}
