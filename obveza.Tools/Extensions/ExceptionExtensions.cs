/*
 * Flattens an exception and its InnerException chain into two CRLF-joined strings, innermost
 * first: one holds the messages alone, the other holds messages with their stack traces.
 */
using System;
using System.Collections.Generic;

namespace obveza.Tools.Extensions {
    public static class ExceptionExtensions {
        public static void Parse(this Exception e, out string text, out string stack) {
            var texts = new List<string>();
            var stacks = new List<string>();
            while (e != null) {
                texts.Add(e.Message);
                stacks.Add(e.Message);
                stacks.Add(e.StackTrace);
                e = e.InnerException;
            }

            texts.Reverse();
            // Reversing the flat list also flips each pair: outer A wrapping B gives B's trace,
            // B's message, A's trace, A's message.
            stacks.Reverse();

            text = string.Join("\r\n", texts.ToArray());
            stack = string.Join("\r\n", stacks.ToArray());
        }
    }
}
