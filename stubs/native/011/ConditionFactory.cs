// Stand-in for the ConditionFrameworkWrapper, the managed face of the native condition framework
// (ScConditionFramework), which the commit does not hold. It keeps the global conditions it has
// handed out and evaluates their expressions itself: true/false, !, &&, || and parentheses.
using System;
using System.Collections.Generic;

namespace Ixrano.Sdp.ConditionFrameworkWrapper
{
    public class Condition
    {
        private readonly string _expression;
        private int _pos;

        internal Condition(string expression)
        {
            _expression = expression;
        }

        public bool Eval()
        {
            _pos = 0;
            bool value = Or();
            if (Peek() != '\0') throw new FormatException("Condition: " + _expression);
            return value;
        }

        private bool Or()
        {
            bool value = And();
            while (Take("||")) value = And() | value;
            return value;
        }

        private bool And()
        {
            bool value = Not();
            while (Take("&&")) value = Not() & value;
            return value;
        }

        private bool Not()
        {
            if (Take("!")) return !Not();
            if (Take("("))
            {
                bool value = Or();
                if (!Take(")")) throw new FormatException("Condition: " + _expression);
                return value;
            }
            if (Take("true")) return true;
            if (Take("false")) return false;
            throw new FormatException("Condition: " + _expression);
        }

        private char Peek()
        {
            while (_pos < _expression.Length && char.IsWhiteSpace(_expression[_pos])) _pos++;
            return _pos < _expression.Length ? _expression[_pos] : '\0';
        }

        private bool Take(string token)
        {
            Peek();
            if (string.Compare(_expression, _pos, token, 0, token.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
            _pos += token.Length;
            return true;
        }
    }

    public static class ConditionFactory
    {
        private static readonly Dictionary<string, Condition> _conditions = new Dictionary<string, Condition>();

        /// <summary>
        /// The condition of that name and expression; null for an empty expression (no condition).
        /// </summary>
        public static Condition GetGlobalCondition(string name, string expression)
        {
            if (string.IsNullOrEmpty(expression)) return null;
            lock (_conditions)
            {
                Condition condition;
                string key = name + ":" + expression;
                if (!_conditions.TryGetValue(key, out condition))
                {
                    condition = new Condition(expression);
                    _conditions.Add(key, condition);
                }
                return condition;
            }
        }

        public static void Release()
        {
            lock (_conditions) _conditions.Clear();
        }
    }
}
