/*
 * Stand-ins for the other assets the scripts import: Simple Scroll Snap's SimpleScrollSnap, the
 * Android content opener (it prints what it would hand to another app), and DOTween and
 * Simple2DSlider, which are imported but never called, so each namespace holds one empty type.
 */
using System;
using UnityEngine;

namespace DanielLochner.Assets.SimpleScrollSnap
{
    public class SimpleScrollSnap : MonoBehaviour
    {
        internal Vector2 velocity;
        public void AddVelocity(Vector2 velocity) => this.velocity = this.velocity + velocity;
        internal override string Show() => "velocity " + velocity;
    }
}

public static class AndroidContentOpenerWrapper
{
    public static void OpenContent(string path) => Console.WriteLine("open " + path);
}

namespace DG.Tweening { public static class DOTween { } }
namespace Simple2DSlider { public class Slider2D { } }
namespace Simple2DSlider.Example { public class Slider2DExample { } }
