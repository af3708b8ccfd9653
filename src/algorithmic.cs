/*
 * Evaluates a space-separated postfix rule against one insertHoso record and reports whether the
 * rule holds. execute reads the tokens from left to right. convert turns each operand token into a
 * decimal, string, bool-free array or property value, reading record properties by reflection, and
 * pushes it on MyStack. Each operator token pops its operands from MyStack and pushes a result,
 * usually a bool. Array checks also collect the positions that failed, append them to notifi, and
 * call configstack, which cuts the arrays parked in MyRemember by tomemorry down to those rows.
 * When the run ends on a single bool, staclToString turns what is left in MyRemember into the
 * remember text for the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Documents;
using XMLBHYT.Resources;
using XMLBHYT.Check;
using System.Windows;

namespace XMLBHYT
{
    /// <summary>
    /// Stack machine bound to one record for its lifetime. Each execute call starts with new
    /// stacks, so operands and remembered values never carry over from one rule to the next. The
    /// record itself and the cached property list do stay the same across calls.
    /// </summary>
    class algorithmic
    {
        /// <summary>
        /// Operand stack of the current run. It holds boxed decimal, string, bool, decimal[] and
        /// string[] values, and null when convert finds no readable property. It is replaced at the
        /// start of every execute call.
        /// </summary>
        Stack MyStack;
        /// <summary>
        /// Second stack for values moved aside by the tomemorry token and moved back by tostack.
        /// configstack narrows its arrays to the failing rows of each check, and staclToString
        /// drains it into the remember output.
        /// </summary>
        Stack MyRemember;
        /// <summary>
        /// Public properties of insertHoso, read once in the constructor. convert matches operand
        /// tokens against their names and reads values through them.
        /// </summary>
        PropertyInfo[] properties;
        /// <summary>
        /// Record whose property values convert reads. It is the same object for every execute call
        /// on this instance.
        /// </summary>
        insertHoso hoso;
        /// <summary>
        /// Caches the reflection lookup once, so each operand token only filters this array instead
        /// of querying the type again.
        /// </summary>
        public algorithmic(insertHoso _hoso)
        {
            hoso = _hoso;
            properties = typeof(insertHoso).GetProperties();
        }
        /// <summary>
        /// Rebuilds MyRemember so that each remembered array keeps only the positions listed in
        /// vitri, in vitri order. Decimals and strings are kept as they are, and values of any
        /// other type, such as bool, are dropped. Example: with ["a","b","c"] remembered and vitri
        /// [0,2], the array becomes ["a","c"]. The positions come from the operator that just ran,
        /// so they refer to that operator's operands and are applied to whatever arrays are
        /// remembered at that moment.
        /// </summary>
        void configstack(int[] vitri)
        {
            // Popping everything into newstack reverses the order. The loop at the end reverses it
            // again, so the remembered items keep their original stack order.
            Stack newstack = new Stack();
            while (MyRemember.Count > 0)
            {
                object item = MyRemember.Pop();
                // Scalars have no rows to filter, so they pass through unchanged.
                if (item.GetType() == typeof(decimal) || item.GetType() == typeof(string))
                {
                    newstack.Push(item);
                }
                if (item.GetType() == typeof(decimal[]))
                {
                    decimal[] item_cv = (decimal[])item;
                    // The new array has one element per listed position. Every caller passes at
                    // least one position, because each call is guarded by a non-empty index list.
                    decimal[] re = new decimal[vitri.Length];
                    for (int i = 0; i < vitri.Length; i++)
                    {
                        // Each position must exist in the remembered array. The remembered array
                        // must therefore be at least as long as the largest failing index plus
                        // one.
                        re[i] = item_cv[vitri[i]]; ;
                    }
                    newstack.Push(re);
                }
                if (item.GetType() == typeof(string[]))
                {
                    string[] item_cv = (string[])item;
                    string[] re = new string[vitri.Length];
                    for (int i = 0; i < vitri.Length; i++)
                    {
                        re[i] = item_cv[vitri[i]]; ;
                    }
                    newstack.Push(re);
                }
            }
            // Restores the filtered items into MyRemember with their original top-to-bottom order.
            while (newstack.Count > 0)
            {
                MyRemember.Push(newstack.Pop());
            }
        }
        /// <summary>
        /// Runs one postfix rule. notifi collects messages and failing 1-based positions. remember
        /// receives the rendered MyRemember contents when the rule ends on a bool, or when a break
        /// token meets false. _break reports that an operator hit an error and stopped the run. The
        /// method returns the final bool. It returns false when the run stops early or does not end
        /// with exactly one bool. A few tokens return true directly and end the run as passed.
        /// </summary>
        public bool execute(string input, out string notifi, out string remember, string patientrecordid, out bool _break)
        {
            remember = "";
            notifi = "";
            // New stacks for every call, so no values left over from an earlier rule can take part
            // in this one.
            MyStack = new Stack();
            MyRemember = new Stack();
            // Repeated spaces are collapsed so that Split(' ') below produces no empty tokens. For
            // example "a   b" becomes "a b", and the trim then removes a single space left at
            // either end.
            while (input.IndexOf("  ") > -1)
            {
                input = input.Replace("  ", " ");
            }
            input = input.Trim();
            var list = input.Split(' ');
            _break = false;
            // Each token is either an operator matched by the switch or an operand handed to
            // convert through the default branch. Operators find their operands already on
            // MyStack, so the rule is written in postfix order, operands before operator.
            foreach (var item in list)
            {
                // _break is set by an operator while handling the previous token. Checking it here
                // ends the run with false before the next token is read, and the error message
                // stays in notifi.
                if (_break == true)
                {
                    return false;
                }
                switch (item)
                {
                    // Pops the top value. A false bool ends the run at once with false, and the
                    // remembered values are rendered into remember. A true bool discards
                    // everything remembered so far, and evaluation continues with that bool
                    // consumed. A non-bool top is popped and lost, and an empty stack is ignored.
                    case "break":
                        if (MyStack.Count > 0)
                        {
                            var newStackItem = MyStack.Pop();
                            if (newStackItem.GetType() == typeof(bool))
                            {
                                var newBreakItem = (bool)newStackItem;
                                if (newBreakItem == false)
                                {
                                    // Rendering here, before returning, is the only way the
                                    // remembered failing rows reach the caller when the rule stops
                                    // on break.
                                    remember = staclToString();
                                    return false;
                                }
                                else
                                {
                                    // A passing check means the remembered rows are no longer
                                    // needed for the report, so later checks start from an empty
                                    // memory.
                                    MyRemember.Clear();
                                }
                            }
                        }
                        break;
                    // Compares the lower operand (item2, pushed first) with the top one (item1),
                    // so the rule "a b >" tests a > b. Two decimals push a plain bool. The array
                    // forms test each position and record those that fail. Type pairs not listed
                    // here, and two arrays of different length, leave the result true.
                    case ">":
                        if (MyStack.Count > 1)
                        {
                            bool re_bigger = true;
                            List<int> index_remember_bigger = new List<int>();
                            // item1 is the right-hand operand because it was pushed last.
                            var item1 = MyStack.Pop();
                            var item2 = MyStack.Pop();
                            // A null operand, such as a token naming no readable property, stops
                            // the whole run with false and sets _break.
                            if (item2 == null)
                            {
                                notifi = "ERROR: Số hạng 1 null";
                                _break = true;
                                return false;
                            }
                            if (item1 == null)
                            {
                                notifi = "ERROR: Số hạng 2 null";
                                _break = true;
                                return false;
                            }
                            // The scalar case pushes the comparison and leaves notifi and
                            // MyRemember untouched.
                            if (item2.GetType() == typeof(decimal) && item1.GetType() == typeof(decimal))
                            {
                                MyStack.Push((decimal)item2 > (decimal)item1);
                                break;
                            }
                            // A row fails where the left value is not greater. Example: left
                            // [5,2,7] and right [3,2,9] fail at positions 2 and 3, so notifi gets
                            // ", 2, 3" and indices 1 and 2 are kept.
                            if (item2.GetType() == typeof(decimal[]) && item1.GetType() == typeof(decimal[]))
                            {
                                var item2_decimal_array = (decimal[])item2;
                                var item1_decimal_array = (decimal[])item1;
                                if (item2_decimal_array.Length == item1_decimal_array.Length)
                                    for (int i = 0; i < item2_decimal_array.Length; i++)
                                    {
                                        if (item2_decimal_array[i] <= item1_decimal_array[i])
                                        {
                                            // Positions in the message are 1-based. The index list
                                            // stays 0-based because configstack uses it to read
                                            // array elements.
                                            notifi += string.Format(", {0}", (i + 1));
                                            index_remember_bigger.Add(i);
                                            re_bigger = false;
                                        }
                                    }
                            }
                            // A single left value is compared with every right element. Example:
                            // left 4 against [1,4,6] fails at positions 2 and 3.
                            if (item2.GetType() == typeof(decimal) && item1.GetType() == typeof(decimal[]))
                            {
                                decimal item2_decimal = (decimal)item2;
                                var item1_decimal_array = (decimal[])item1;
                                for (int i = 0; i < item1_decimal_array.Length; i++)
                                {
                                    if (item2_decimal <= item1_decimal_array[i])
                                    {
                                        notifi += string.Format(", {0}", (i + 1));
                                        index_remember_bigger.Add(i);
                                        re_bigger = false;
                                    }
                                }
                            }
                            // Each left element must exceed the single right value. Example: [3,8]
                            // against 5 fails at position 1.
                            if (item2.GetType() == typeof(decimal[]) && item1.GetType() == typeof(decimal))
                            {
                                var item2_decimal_array = (decimal[])item2;
                                decimal item1_decimal = (decimal)item1;
                                for (int i = 0; i < item2_decimal_array.Length; i++)
                                {
                                    if (item2_decimal_array[i] <= item1_decimal)
                                    {
                                        notifi += string.Format(", {0}", (i + 1));
                                        index_remember_bigger.Add(i);
                                        re_bigger = false;
                                    }
                                }
                            }
                            // The bool is pushed before configstack runs. configstack only touches
                            // MyRemember, so the result stays on top of MyStack for the next
                            // operator.
                            MyStack.Push(re_bigger);
                            if (index_remember_bigger.Count > 0)
                                this.configstack(index_remember_bigger.ToArray());
                            break;
                        }
                        // Reached with fewer than two operands. The run stops at the next token
                        // check. When this is the last token, the loop ends without that check,
                        // and the result depends on what remains on the stack.
                        notifi = "ERROR: stack count < 1";
                        _break = true;
                        break;
                    // Same shape as ">", but a position fails when the left element is greater
                    // than or equal to the right one. Example: left [1,5] and right [2,5] fail
                    // only at position 2, giving ", 2".
                    case "<":
                        if (MyStack.Count > 1)
                        {
                            bool re_smaller = true;
                            List<int> index_remember_smaller = new List<int>();
                            var item1 = MyStack.Pop();
                            var item2 = MyStack.Pop();
                            if (item2 == null)
                            {
                                notifi = "ERROR: Số hạng 1 null";
                                _break = true;
                                return false;
                            }
                            if (item1 == null)
                            {
                                notifi = "ERROR: Số hạng 2 null";
                                _break = true;
                                return false;
                            }
                            // Two decimals push their comparison directly, with no position
                            // tracking.
                            if (item2.GetType() == typeof(decimal) && item1.GetType() == typeof(decimal))
                            {
                                MyStack.Push((decimal)item2 < (decimal)item1);
                                break;
                            }
                            // Arrays of different length are skipped entirely and leave the result
                            // true.
                            if (item2.GetType() == typeof(decimal[]) && item1.GetType() == typeof(decimal[]))
                            {
                                var item2_decimal_array = (decimal[])item2;
                                var item1_decimal_array = (decimal[])item1;
                                if (item2_decimal_array.Length == item1_decimal_array.Length)
                                    for (int i = 0; i < item2_decimal_array.Length; i++)
                                    {
                                        if (item2_decimal_array[i] >= item1_decimal_array[i])
                                        {
                                            notifi += string.Format(", {0}", (i + 1));
                                            index_remember_smaller.Add(i);
                                            re_smaller = false;
                                        }
                                    }
                            }
                            // Scalar left against an array right. Example: left 3 with right
                            // [5,3,1] fails at positions 2 and 3, because 3 < 3 and 3 < 1 are both
                            // false.
                            if (item2.GetType() == typeof(decimal) && item1.GetType() == typeof(decimal[]))
                            {
                                decimal item2_decimal = (decimal)item2;
                                var item1_decimal_array = (decimal[])item1;
                                for (int i = 0; i < item1_decimal_array.Length; i++)
                                {
                                    if (item2_decimal >= item1_decimal_array[i])
                                    {
                                        notifi += string.Format(", {0}", (i + 1));
                                        index_remember_smaller.Add(i);
                                        re_smaller = false;
                                    }
                                }
                            }
                            // Each left element must be below the single right value. Example:
                            // [2,7] against 7 fails at position 2.
                            if (item2.GetType() == typeof(decimal[]) && item1.GetType() == typeof(decimal))
                            {
                                var item2_decimal_array = (decimal[])item2;
                                decimal item1_decimal = (decimal)item1;
                                for (int i = 0; i < item2_decimal_array.Length; i++)
                                {
                                    if (item2_decimal_array[i] >= item1_decimal)
                                    {
                                        notifi += string.Format(", {0}", (i + 1));
                                        index_remember_smaller.Add(i);
                                        re_smaller = false;
                                    }
                                }
                            }
                            // As in the other comparisons, true means no position failed or no
                            // listed type pair applied.
                            MyStack.Push(re_smaller);
                            if (index_remember_smaller.Count > 0)
                                this.configstack(index_remember_smaller.ToArray());
                            break;
                        }
                        else
                        {
                            notifi = "ERROR: stack count < 1";
                            _break = true;
                            break;
                        }
                    // Passes when the left operand is at least the right one. Equal values pass
                    // here but fail under ">". Example: left [3,3] and right [3,4] fail only at
                    // position 2.
                    case ">=":
                        if (MyStack.Count > 1)
                        {
                            bool re_equal_bigger_than = true;
                            List<int> index_remember_smaller_than = new List<int>();
                            var item1 = MyStack.Pop();
                            var item2 = MyStack.Pop();
                            if (item2 == null)
                            {
                                notifi = "ERROR: Số hạng 1 null";
                                _break = true;
                                return false;
                            }
                            if (item1 == null)
                            {
                                notifi = "ERROR: Số hạng 2 null";
                                _break = true;
                                return false;
                            }
                            // Scalar comparison without position tracking.
                            if (item2.GetType() == typeof(decimal) && item1.GetType() == typeof(decimal))
                            {
                                MyStack.Push((decimal)item2 >= (decimal)item1);
                                break;
                            }
                            if (item2.GetType() == typeof(decimal[]) && item1.GetType() == typeof(decimal[]))
                            {
                                var item2_decimal_array = (decimal[])item2;
                                var item1_decimal_array = (decimal[])item1;
                                if (item2_decimal_array.Length == item1_decimal_array.Length)
                                    for (int i = 0; i < item2_decimal_array.Length; i++)
                                    {
                                        // Only a strictly smaller left element fails, so equal
                                        // elements are never recorded.
                                        if (item2_decimal_array[i] < item1_decimal_array[i])
                                        {
                                            notifi += string.Format(", {0}", (i + 1));
                                            index_remember_smaller_than.Add(i);
                                            re_equal_bigger_than = false;
                                        }
                                    }
                            }
                            if (item2.GetType() == typeof(decimal) && item1.GetType() == typeof(decimal[]))
                            {
                                decimal item2_decimal = (decimal)item2;
                                var item1_decimal_array = (decimal[])item1;
                                for (int i = 0; i < item1_decimal_array.Length; i++)
                                {
                                    // A single left value must be at least every right element.
                                    // Example: 4 against [4,5] fails at position 2.
                                    if (item2_decimal < item1_decimal_array[i])
                                    {
                                        notifi += string.Format(", {0}", (i + 1));
                                        index_remember_smaller_than.Add(i);
                                        re_equal_bigger_than = false;
                                    }
                                }
                            }
                            if (item2.GetType() == typeof(decimal[]) && item1.GetType() == typeof(decimal))
                            {
                                var item2_decimal_array = (decimal[])item2;
                                decimal item1_decimal = (decimal)item1;
                                for (int i = 0; i < item2_decimal_array.Length; i++)
                                {
                                    // Each left element must be at least the single right value.
                                    // Example: [1,6] against 2 fails at position 1.
                                    if (item2_decimal_array[i] < item1_decimal)
                                    {
                                        notifi += string.Format(", {0}", (i + 1));
                                        index_remember_smaller_than.Add(i);
                                        re_equal_bigger_than = false;
                                    }
                                }
                            }
                            // The failing positions, if any, are applied to MyRemember right after
                            // the bool is pushed.
                            MyStack.Push(re_equal_bigger_than);
                            if (index_remember_smaller_than.Count > 0)
                                this.configstack(index_remember_smaller_than.ToArray());
                            break;
                        }
                        else
                        {
                            notifi = "ERROR: stack count < 1";
                            _break = true;
                            break;
                        }
                    // Passes when the left operand is at most the right one. Compare with "<=yl",
                    // which tests the operands in the other order and skips zeros.
                    case "<=":
                        if (MyStack.Count > 1)
                        {
                            bool re_equal_smaller_than = true;
                            List<int> index_remember_bigger_than = new List<int>();
                            var item1 = MyStack.Pop();
                            var item2 = MyStack.Pop();
                            if (item2 == null)
                            {
                                notifi = "ERROR: Số hạng 1 null";
                                _break = true;
                                return false;
                            }
                            if (item1 == null)
                            {
                                notifi = "ERROR: Số hạng 2 null";
                                _break = true;
                                return false;
                            }
                            // Scalar comparison without position tracking.
                            if (item2.GetType() == typeof(decimal) && item1.GetType() == typeof(decimal))
                            {
                                MyStack.Push((decimal)item2 <= (decimal)item1);
                                break;
                            }
                            if (item2.GetType() == typeof(decimal[]) && item1.GetType() == typeof(decimal[]))
                            {
                                var item2_decimal_array = (decimal[])item2;
                                var item1_decimal_array = (decimal[])item1;
                                if (item2_decimal_array.Length == item1_decimal_array.Length)
                                    for (int i = 0; i < item2_decimal_array.Length; i++)
                                    {
                                        // Example: left [2,9] and right [2,8] fail only at
                                        // position 2, since 9 > 8.
                                        if (item2_decimal_array[i] > item1_decimal_array[i])
                                        {
                                            notifi += string.Format(", {0}", (i + 1));
                                            index_remember_bigger_than.Add(i);
                                            re_equal_smaller_than = false;
                                        }
                                    }
                            }
                            if (item2.GetType() == typeof(decimal) && item1.GetType() == typeof(decimal[]))
                            {
                                decimal item2_decimal = (decimal)item2;
                                var item1_decimal_array = (decimal[])item1;
                                for (int i = 0; i < item1_decimal_array.Length; i++)
                                {
                                    // A single left value must not exceed any right element.
                                    // Example: 5 against [6,4] fails at position 2.
                                    if (item2_decimal > item1_decimal_array[i])
                                    {
                                        notifi += string.Format(", {0}", (i + 1));
                                        index_remember_bigger_than.Add(i);
                                        re_equal_smaller_than = false;
                                    }
                                }
                            }
                            if (item2.GetType() == typeof(decimal[]) && item1.GetType() == typeof(decimal))
                            {
                                var item2_decimal_array = (decimal[])item2;
                                decimal item1_decimal = (decimal)item1;
                                for (int i = 0; i < item2_decimal_array.Length; i++)
                                {
                                    // Each left element must not exceed the single right value.
                                    // Example: [3,9] against 5 fails at position 2.
                                    if (item2_decimal_array[i] > item1_decimal)
                                    {
                                        notifi += string.Format(", {0}", (i + 1));
                                        index_remember_bigger_than.Add(i);
                                        re_equal_smaller_than = false;
                                    }
                                }
                            }
                            MyStack.Push(re_equal_smaller_than);
                            if (index_remember_bigger_than.Count > 0)
                                this.configstack(index_remember_bigger_than.ToArray());
                            break;
                        }
                        else
                        {
                            notifi = "ERROR: stack count < 1";
                            _break = true;
                            break;
                        }
                    // Not-blank check on the top value. A null operand pushes false and notes it.
                    // A scalar passes when its text is not blank. For an array, each blank element
                    // fails and its position is recorded. Other types push true.
                    case "!nu":
                        if (MyStack.Count > 0)
                        {
                            bool re_notnull = true;
                            List<int> index_remember_not_null = new List<int>();
                            var item1 = MyStack.Pop();
                            // A null operand pushes false without setting _break, so the run goes
                            // on and later tokens can still combine or guard this result.
                            if (item1 == null)
                            {
                                notifi += "\r\n Null luôn";
                                MyStack.Push(false);
                                break;
                            }
                            // Decimals and strings are both judged by their text form.
                            if (item1.GetType() == typeof(decimal) || item1.GetType() == typeof(string))
                            {
                                notifi += string.Format("\r\n {0} null", item1);
                                re_notnull = !string.IsNullOrWhiteSpace(item1.ToString());
                            }
                            if (item1.GetType() == typeof(decimal[]))
                            {
                                var item1_decimal_array = (decimal[])item1;
                                for (int i = 0; i < item1_decimal_array.Length; i++)
                                {
                                    if (string.IsNullOrWhiteSpace(item1_decimal_array[i].ToString()))
                                    {
                                        notifi += string.Format(", {0}", (i + 1));
                                        index_remember_not_null.Add(i);
                                        re_notnull = false;
                                    }
                                }
                            }
                            // Example: ["x", " ", ""] fails at positions 2 and 3, because
                            // string.IsNullOrWhiteSpace treats whitespace-only text as blank.
                            if (item1.GetType() == typeof(string[]))
                            {
                                var item1_decimal_array = (string[])item1;
                                for (int i = 0; i < item1_decimal_array.Length; i++)
                                {
                                    if (string.IsNullOrWhiteSpace(item1_decimal_array[i]))
                                    {
                                        notifi += string.Format(", {0}", (i + 1));
                                        index_remember_not_null.Add(i);
                                        re_notnull = false;
                                    }
                                }
                            }
                            MyStack.Push(re_notnull);
                            if (index_remember_not_null.Count > 0)
                                this.configstack(index_remember_not_null.ToArray());
                            break;
                        }
                        else
                        {
                            notifi = "ERROR: stack count < 0";
                            _break = true;
                            break;
                        }
                    // Conditional required value over three parallel values. item1 (top) is a set
                    // of codes, item2 holds one code per row, and item3 holds the text for each
                    // row. A row whose code is in the set must have non-blank text. Example: set
                    // [5], codes [5,6,5] and texts ["a","",""] fail only at row 3, because row 2's
                    // code is not in the set.
                    case "!n3":
                        if (MyStack.Count > 2)
                        {
                            bool re_notnull = true;
                            List<int> index_remember_not_null = new List<int>();
                            var item1 = MyStack.Pop();
                            var item2 = MyStack.Pop();
                            var item3 = MyStack.Pop();
                            // When both row arrays are null there is nothing to check, and the
                            // rule passes.
                            if (item3 == null && item2 == null)
                            {
                                MyStack.Push(true);
                                break;
                            }
                            if (item1.GetType() == typeof(decimal[]) && item2.GetType() == typeof(decimal[]) && item3.GetType() == typeof(string[]))
                            {
                                var item1_decimal_array = (decimal[])item1;
                                var item2_decimal_array = (decimal[])item2;
                                var item3_string_array = (string[])item3;
                                // The loop runs over the codes, so item3 needs an element for each
                                // code.
                                for (int i = 0; i < item2_decimal_array.Length; i++)
                                {
                                    if (item1_decimal_array.Contains(item2_decimal_array[i]))
                                    {
                                        if (string.IsNullOrWhiteSpace(item3_string_array[i]))
                                        {
                                            notifi += string.Format(", {0}", (i + 1));
                                            index_remember_not_null.Add(i);
                                            re_notnull = false;
                                        }
                                    }
                                }
                            }

                            // The string form also adds the failing code to the message, as in ",
                            // 3 - K1".
                            if (item1.GetType() == typeof(string[]) && item2.GetType() == typeof(string[]) && item3.GetType() == typeof(string[]))
                            {
                                var item1_decimal_array = (string[])item1;
                                var item2_decimal_array = (string[])item2;
                                var item3_string_array = (string[])item3;
                                for (int i = 0; i < item2_decimal_array.Length; i++)
                                {
                                    if (item1_decimal_array.Contains(item2_decimal_array[i]))
                                    {
                                        if (string.IsNullOrWhiteSpace(item3_string_array[i]))
                                        {
                                            notifi += string.Format(", {0} - {1}", (i + 1), item2_decimal_array[i]);
                                            index_remember_not_null.Add(i);
                                            re_notnull = false;
                                        }
                                    }
                                }
                            }
                            MyStack.Push(re_notnull);
                            if (index_remember_not_null.Count > 0)
                                this.configstack(index_remember_not_null.ToArray());
                            break;
                        }
                        else
                        {
                            notifi = "!n3 - ERROR: stack count < 2";
                            _break = true;
                            break;
                        }
                    // Paired not-blank check on two string arrays. Wherever the lower array
                    // (item2) has a value, the top array (item1) must also have a value at the
                    // same row. item1_arrange holds the lower value item2, and item2_arrange holds
                    // the top value item1. Example: lower ["a","","c"] and top ["x","y",""] fail
                    // at row 3 only.
                    case "!na":
                        if (MyStack.Count > 1)
                        {
                            bool re_notnull_arrange = true;
                            List<int> index_remember_not_null_arrange = new List<int>();
                            var item1 = MyStack.Pop();
                            var item2 = MyStack.Pop();
                            // Two null operands end the whole run with true at once, without
                            // touching notifi or remember.
                            if (item2 == null && item1 == null)
                            {
                                return true;
                            }
                            if (item2.GetType() == typeof(string[]) && item1.GetType() == typeof(string[]))
                            {
                                var item1_arrange = (string[])item2;
                                var item2_arrange = (string[])item1;
                                // The loop runs over the top array's length, so the lower array
                                // must be at least as long.
                                for (int i = 0; i < item2_arrange.Length; i++)
                                {
                                    if (!string.IsNullOrWhiteSpace(item1_arrange[i]) && string.IsNullOrWhiteSpace(item2_arrange[i]))
                                    {
                                        notifi += string.Format(", {0}", (i + 1));
                                        index_remember_not_null_arrange.Add(i);
                                        re_notnull_arrange = false;
                                    }
                                }
                            }
                            MyStack.Push(re_notnull_arrange);
                            if (index_remember_not_null_arrange.Count > 0)
                                this.configstack(index_remember_not_null_arrange.ToArray());
                            break;
                        }
                        else
                        {
                            // With too few operands nothing is popped or pushed.
                            break;
                        }
                    // Equality check with null, scalar and array forms. A null operand pushes
                    // false and sets _break. Scalars of the same type compare directly. Arrays
                    // compare position by position when their lengths match. A scalar compared
                    // with a decimal array must equal every element. Other type pairs, such as a
                    // string against a decimal, leave the result true.
                    case "==":
                        if (MyStack.Count > 1)
                        {
                            bool re_equal = true;
                            List<int> index_remember_equal = new List<int>();
                            var item1 = MyStack.Pop();
                            var item2 = MyStack.Pop();
                            // Unlike the ordering operators, false is pushed before stopping. If
                            // "==" is the last token, the loop ends and that false becomes the
                            // run's result.
                            if (item1 == null || item2 == null)
                            {
                                MyStack.Push(false);
                                notifi = "== ERROR: 1|2 = null";
                                _break = true;
                                break;
                            }
                            if (item1.GetType() == typeof(string) && item2.GetType() == typeof(string))
                                re_equal = item2.ToString() == item1.ToString();
                            if (item1.GetType() == typeof(decimal) && item2.GetType() == typeof(decimal))
                                re_equal = (decimal)item1 == (decimal)item2;
                            if (item1.GetType() == typeof(bool) && item2.GetType() == typeof(bool))
                                re_equal = (bool)item1 == (bool)item2;
                            if (item1.GetType() == typeof(decimal[]) && item2.GetType() == typeof(decimal[]))
                            {
                                var item1_decimal_array = (decimal[])item1;
                                var item2_decimal_array = (decimal[])item2;
                                // Arrays of different length are not compared and leave the result
                                // true.
                                if (item1_decimal_array.Length == item2_decimal_array.Length)
                                    for (int i = 0; i < item1_decimal_array.Length; i++)
                                    {
                                        if (item1_decimal_array[i] != item2_decimal_array[i])
                                        {
                                            notifi += string.Format(", {0}", (i + 1));
                                            index_remember_equal.Add(i);
                                            re_equal = false;
                                        }
                                    }
                            }
                            if (item1.GetType() == typeof(string[]) && item2.GetType() == typeof(string[]))
                            {
                                var item1_decimal_array = (string[])item1;
                                var item2_decimal_array = (string[])item2;
                                if (item1_decimal_array.Length == item2_decimal_array.Length)
                                    for (int i = 0; i < item1_decimal_array.Length; i++)
                                    {
                                        // String elements use ordinal equality, so a difference in
                                        // case or in surrounding spaces fails.
                                        if (item1_decimal_array[i] != item2_decimal_array[i])
                                        {
                                            notifi += string.Format(", {0}", (i + 1));
                                            index_remember_equal.Add(i);
                                            re_equal = false;
                                        }
                                    }
                            }
                            // Example: 0 against [0,0,1] fails at position 3 only.
                            if (item1.GetType() == typeof(decimal) && item2.GetType() == typeof(decimal[]))
                            {
                                decimal item1_decimal = (decimal)item1;
                                var item2_decimal_array = (decimal[])item2;
                                for (int i = 0; i < item2_decimal_array.Length; i++)
                                {
                                    if (item1_decimal != item2_decimal_array[i])
                                    {
                                        notifi += string.Format(", {0}", (i + 1));
                                        index_remember_equal.Add(i);
                                        re_equal = false;
                                    }
                                }
                            }
                            if (item1.GetType() == typeof(decimal[]) && item2.GetType() == typeof(decimal))
                            {
                                var item1_decimal_array = (decimal[])item1;
                                decimal item2_decimal = (decimal)item2;
                                for (int i = 0; i < item1_decimal_array.Length; i++)
                                {
                                    if (item1_decimal_array[i] != item2_decimal)
                                    {
                                        notifi += string.Format(", {0}", (i + 1));
                                        index_remember_equal.Add(i);
                                        re_equal = false;
                                    }
                                }
                            }
                            MyStack.Push(re_equal);
                            if (index_remember_equal.Count > 0)
                                this.configstack(index_remember_equal.ToArray());
                            break;
                        }
                        else
                        {
                            break;
                        }
                    // Logical AND of two bools. If either operand is not a bool, both are popped
                    // and nothing is pushed. That usually leaves the run without a single bool
                    // result at the end.
                    case "&&":
                        if (MyStack.Count > 1)
                        {
                            var item1 = MyStack.Pop();
                            var item2 = MyStack.Pop();
                            if (item1.GetType() == typeof(bool) && item2.GetType() == typeof(bool))
                            {
                                // Both operands are already evaluated, so there is no
                                // short-circuit here. Positions remembered by either operand's
                                // check stay in MyRemember.
                                MyStack.Push((bool)item2 && (bool)item1);
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    // Logical OR of two bools. A non-bool operand removes both values and pushes
                    // nothing, as with "&&".
                    case "||":
                        if (MyStack.Count > 1)
                        {
                            var item1 = MyStack.Pop();
                            var item2 = MyStack.Pop();
                            if (item1.GetType() == typeof(bool) && item2.GetType() == typeof(bool))
                            {
                                MyStack.Push((bool)item2 || (bool)item1);
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    // Regex match on the lower operand, with the pattern on top. Regex.Match
                    // searches anywhere in the text, so a pattern needs ^ and $ to require a full
                    // match. A null value pushes false. A string pushes whether it matches. A
                    // string array records each non-matching element with its position and value.
                    // Other types pop both and push nothing.
                    case "reg":
                        if (MyStack.Count > 1)
                        {
                            bool re_regex = true;
                            List<int> index_remember_regex = new List<int>();
                            var string_regex = MyStack.Pop();
                            var item1 = MyStack.Pop();
                            if (item1 == null)
                            {
                                MyStack.Push(false);
                                break;
                            }
                            // The pattern is compiled before its type is checked, so any popped
                            // value, even a decimal, is turned into a pattern through ToString.
                            Regex regex = new Regex(string_regex.ToString());
                            if (string_regex.GetType() == typeof(string) && item1.GetType() == typeof(string))
                            {
                                // A single string that does not match is echoed into notifi
                                // without a position, since there is only one value.
                                if (!regex.Match(item1.ToString()).Success)
                                {
                                    notifi += string.Format(", {0}", item1);
                                    re_regex = false;
                                }
                                MyStack.Push(re_regex);
                                break;
                            }
                            if (string_regex.GetType() == typeof(string) && item1.GetType() == typeof(string[]))
                            {
                                var string_array = (string[])item1;
                                for (int i = 0; i < string_array.Length; i++)
                                {
                                    // Example: pattern ^\d+$ on ["12","a1"] fails at position 2
                                    // and adds ", 2 - a1".
                                    if (!regex.Match(string_array[i]).Success)
                                    {
                                        notifi += string.Format(", {0} - {1}", (i + 1), string_array[i]);
                                        index_remember_regex.Add(i);
                                        re_regex = false;
                                    }
                                }
                                MyStack.Push(re_regex);
                                if (index_remember_regex.Count > 0)
                                    this.configstack(index_remember_regex.ToArray());
                                break;
                            }
                            break;
                        }
                        else
                        {
                            break;
                        }
                    // Conditional regex over four values, popped top first: the texts, one code
                    // per row, the set of codes that need checking, and the pattern. A row whose
                    // code is in the set must match the pattern. Example: codes [1,2], set [2],
                    // texts ["x","9"] and pattern ^\d$ skip row 1, and row 2 passes.
                    case "3rg":
                        if (MyStack.Count > 3)
                        {
                            bool re_regex = true;
                            List<int> index_remember_regex = new List<int>();
                            var string_array = MyStack.Pop();
                            var valueTypeArray1 = MyStack.Pop();
                            var valueTypeArray2 = MyStack.Pop();
                            var string_regex = MyStack.Pop();
                            // Null texts together with null row codes end the whole run with true.
                            if (string_array == null && valueTypeArray1 == null)
                            {
                                return true;
                            }
                            // When only one of them is null, all four values are popped and
                            // nothing is pushed.
                            if (string_array == null || valueTypeArray1 == null)
                            {
                                break;
                            }
                            if (string_array.GetType() == typeof(string[]) && valueTypeArray1.GetType() == typeof(decimal[]) && valueTypeArray2.GetType() == typeof(decimal[]) && string_regex.GetType() == typeof(string))
                            {
                                var stringArray = (string[])string_array;
                                var valueTypeArray1_cv = (decimal[])valueTypeArray1;
                                var valueTypeArray2_cv = (decimal[])valueTypeArray2;
                                string regexstring = (string)string_regex;
                                Regex regex = new Regex(regexstring);
                                for (int i = 0; i < stringArray.Length; i++)
                                {
                                    // The set is searched for each row's code. The loop follows
                                    // the texts, so the code array must be at least as long.
                                    if (valueTypeArray2_cv.Contains(valueTypeArray1_cv[i]))
                                    {
                                        if (!regex.Match(stringArray[i]).Success)
                                        {
                                            notifi += string.Format(", {0} - {1}", (i + 1), stringArray[i]);
                                            index_remember_regex.Add(i);
                                            re_regex = false;
                                        }
                                    }
                                }
                                MyStack.Push(re_regex);
                                if (index_remember_regex.Count > 0)
                                    this.configstack(index_remember_regex.ToArray());
                                break;
                            }
                            break;
                        }
                        else
                        {
                            break;
                        }
                    // Length limit measured in UTF-8 bytes, not characters. Pops the limit (top)
                    // and the text. Either value being null ends the whole run with true. A string
                    // over the limit pushes false and notes its byte count. In a string array,
                    // each over-long element is recorded with its position and length. Other types
                    // push true.
                    case "max":
                        if (MyStack.Count > 1)
                        {
                            bool re_smaller = true;
                            List<int> index_remember_smaller = new List<int>();
                            var max_number = MyStack.Pop();
                            var array_string = MyStack.Pop();
                            if (max_number == null || array_string == null) return true;
                            if (max_number.GetType() == typeof(decimal) && array_string.GetType() == typeof(string))
                            {
                                // Example: "Đà" is two characters but four UTF-8 bytes, so a limit
                                // of 3 fails it.
                                var lenght = System.Text.Encoding.UTF8.GetByteCount(array_string.ToString());
                                if ((decimal)lenght > (decimal)max_number)
                                {
                                    notifi += string.Format($"\r\n{lenght}");
                                    MyStack.Push(false);
                                }
                                else MyStack.Push(true);
                                break;
                            }
                            if (max_number.GetType() == typeof(decimal) && array_string.GetType() == typeof(string[]))
                            {
                                // Byte counts are computed once for all elements before the
                                // comparison loop.
                                var list_length = ((string[])array_string).Select(x => System.Text.Encoding.UTF8.GetByteCount(x)).ToArray();
                                var max = (decimal)max_number;
                                for (int i = 0; i < list_length.Length; i++)
                                {
                                    if ((decimal)list_length[i] > max)
                                    {
                                        // The message pairs the 1-based position with the byte
                                        // count, as "2 - 41".
                                        notifi += string.Format($"\r\n{i + 1} - {list_length[i]}");
                                        index_remember_smaller.Add(i);
                                        re_smaller = false;
                                    }
                                }
                                MyStack.Push(re_smaller);
                                if (index_remember_smaller.Count > 0)
                                    this.configstack(index_remember_smaller.ToArray());
                                break;
                            }
                            MyStack.Push(re_smaller);
                            break;
                        }
                        else
                        {
                            break;
                        }
                    // Ordering check that treats zero as missing. It fails where the top value
                    // (item1) is greater than the lower value (item2), and skips any position
                    // where either value is zero. Example: lower [10,0,5] and top [12,3,0] fail
                    // only at position 1, since 12 > 10, while positions 2 and 3 hold a zero. Null
                    // operands push true.
                    case "<=yl":
                        if (MyStack.Count > 1)
                        {
                            bool re_smaller = true;
                            List<int> index_remember_smaller = new List<int>();
                            var item1 = MyStack.Pop();
                            var item2 = MyStack.Pop();
                            if (item1 == null || item2 == null)
                            {
                                MyStack.Push(true);
                                break;
                            }
                            if (item1.GetType() == typeof(decimal[]) && item2.GetType() == typeof(decimal[]))
                            {
                                var item1_decimal_array = (decimal[])item1;
                                var item2_decimal_array = (decimal[])item2;
                                // The loop runs over the top array's length, so the lower array
                                // needs at least as many elements.
                                for (int i = 0; i < item1_decimal_array.Length; i++)
                                {
                                    if (item1_decimal_array[i] == 0 || item2_decimal_array[i] == 0) { }
                                    else if (item1_decimal_array[i] > item2_decimal_array[i])
                                    {
                                        notifi += string.Format($"\r\n{i + 1} sai điều kiện");
                                        index_remember_smaller.Add(i);
                                        re_smaller = false;
                                    }
                                }
                            }
                            // For two decimals, a zero or a failure pushes its own result and
                            // stops here. A passing pair falls through to the shared push of true
                            // below.
                            if (item1.GetType() == typeof(decimal) && item2.GetType() == typeof(decimal))
                            {
                                var item1_decimal_array = (decimal)item1;
                                var item2_decimal_array = (decimal)item2;

                                if (item1_decimal_array == 0 || item2_decimal_array == 0)
                                {
                                    MyStack.Push(true);
                                    break;
                                }
                                else if (item1_decimal_array > item2_decimal_array)
                                {
                                    notifi += string.Format($"\r\n sai điều kiện");
                                    MyStack.Push(false);
                                    break;
                                }
                            }
                            // A zero scalar on top passes the whole array at once. Otherwise each
                            // non-zero lower element must be at least the scalar.
                            if (item1.GetType() == typeof(decimal) && item2.GetType() == typeof(decimal[]))
                            {
                                decimal item1_decimal_array = (decimal)item1;
                                var item2_decimal_array = (decimal[])item2;
                                if (item1_decimal_array == 0)
                                {
                                    MyStack.Push(true);
                                    break;
                                }
                                for (int i = 0; i < item2_decimal_array.Length; i++)
                                {
                                    if (item2_decimal_array[i] == 0) { }
                                    else if (item1_decimal_array > item2_decimal_array[i])
                                    {
                                        notifi += string.Format($"\r\n{i + 1} sai điều kiện");
                                        index_remember_smaller.Add(i);
                                        re_smaller = false;
                                    }
                                }
                            }
                            // A zero scalar below passes the whole array at once. Otherwise each
                            // non-zero top element must not exceed it.
                            if (item1.GetType() == typeof(decimal[]) && item2.GetType() == typeof(decimal))
                            {
                                var item1_decimal_array = (decimal[])item1;
                                decimal item2_decimal_array = (decimal)item2;
                                if (item2_decimal_array == 0)
                                {
                                    MyStack.Push(true);
                                    break;
                                }
                                for (int i = 0; i < item1_decimal_array.Length; i++)
                                {
                                    if (item1_decimal_array[i] == 0) { }
                                    else if (item1_decimal_array[i] > item2_decimal_array)
                                    {
                                        notifi += string.Format($"\r\n{i + 1} sai điều kiện");
                                        index_remember_smaller.Add(i);
                                        re_smaller = false;
                                    }
                                }
                            }
                            MyStack.Push(re_smaller);
                            if (index_remember_smaller.Count > 0)
                                this.configstack(index_remember_smaller.ToArray());
                            break;
                        }
                        else
                        {
                            break;
                        }
                    // Membership test against a list on top of the stack; decimal_array receives
                    // that list even when it holds strings. A single value must appear in the
                    // list. Array values are checked element by element, and missing ones are
                    // recorded with a message. Type pairs not listed push true.
                    case "in":
                        if (MyStack.Count > 1)
                        {
                            bool re_in = true;
                            List<int> index_remember_in = new List<int>();
                            var decimal_array = MyStack.Pop();
                            var item1 = MyStack.Pop();
                            // The string value and the string list are compared by ordinal
                            // equality through Contains.
                            if (item1.GetType() == typeof(string) && decimal_array.GetType() == typeof(string[]))
                            {
                                var string_item = (string)item1;
                                var decimal_array_item = (string[])decimal_array;
                                if (decimal_array_item.Contains(string_item))
                                {
                                    re_in = true;
                                }
                                else
                                {
                                    notifi += string.Format("\r\n{0} - không tồn tại trong danh mục", string_item);
                                    re_in = false;
                                }
                            }
                            if (item1.GetType() == typeof(string[]) && decimal_array.GetType() == typeof(string[]))
                            {
                                var string_item = (string[])item1;
                                var decimal_array_item = (string[])decimal_array;
                                for (int i = 0; i < string_item.Length; i++)
                                {
                                    if (!decimal_array_item.Contains(string_item[i]))
                                    {
                                        notifi += string.Format("\r\n{0} - không tồn tại trong danh mục", string_item[i]);
                                        index_remember_in.Add(i);
                                        re_in = false;
                                    }

                                }
                                if (index_remember_in.Count == string_item.Length) re_in = true;
                            }
                            // Decimal membership uses decimal equality, so a value of 1.0 matches
                            // a list entry of 1.
                            if (item1.GetType() == typeof(decimal) && decimal_array.GetType() == typeof(decimal[]))
                            {
                                var decimal_item = (decimal)item1;
                                var decimal_array_item = (decimal[])decimal_array;
                                if (decimal_array_item.Contains(decimal_item))
                                {
                                    re_in = true;
                                }
                                else
                                {
                                    notifi += string.Format("\r\n{0} - không tồn tại trong danh mục", decimal_item);
                                    re_in = false;
                                }
                            }
                            // Example: values [1,4] against list [1,2,3] records "[2]4" and index
                            // 1.
                            if (item1.GetType() == typeof(decimal[]) && decimal_array.GetType() == typeof(decimal[]))
                            {
                                var decimal_items = (decimal[])item1;
                                var decimal_array_item = (decimal[])decimal_array;
                                for (int i = 0; i < decimal_items.Length; i++)
                                {
                                    if (!decimal_array_item.Contains(decimal_items[i]))
                                    {
                                        notifi += string.Format("\r\n[{0}]{1} - không tồn tại trong danh mục", i + 1, decimal_items[i]);
                                        index_remember_in.Add(i);
                                        re_in = false;
                                    }
                                }
                            }
                            // The failing indices narrow MyRemember to the rows whose values were
                            // not found.
                            MyStack.Push(re_in);
                            if (index_remember_in.Count > 0)
                                this.configstack(index_remember_in.ToArray());
                            break;
                        }
                        else
                        {
                            break;
                        }
                    // Concatenation or addition, left operand first. Decimals are added and
                    // strings are joined. String arrays are joined element by element into the
                    // lower array in place, and a decimal array is appended to a string array as
                    // text. A single string is added as a suffix to every element of a lower
                    // array, or as a prefix when the string is the lower operand. Arrays of
                    // different length push the lower array unchanged. Other type pairs pop both
                    // and push nothing.
                    case "+":
                        if (MyStack.Count > 1)
                        {
                            var item1 = MyStack.Pop();
                            var item2 = MyStack.Pop();
                            if (item2.GetType() == typeof(string) && item1.GetType() == typeof(string))
                            {
                                string item_re = (string)item2;
                                string item_re_2 = (string)item1;
                                MyStack.Push(item_re + item_re_2);
                                break;
                            }
                            // Example: "2 3 +" pushes 5.
                            if (item2.GetType() == typeof(decimal) && item1.GetType() == typeof(decimal))
                            {
                                decimal item1_re = (decimal)item2;
                                decimal item2_re = (decimal)item1;
                                MyStack.Push(item1_re + item2_re);
                                break;
                            }
                            if (item2.GetType() == typeof(string[]) && item1.GetType() == typeof(string[]))
                            {
                                string[] item1_array = (string[])item2;
                                string[] item2_array = (string[])item1;
                                if (item1_array.Length == item2_array.Length)
                                    for (int i = 0; i < item1_array.Length; i++)
                                    {
                                        // The lower array is changed in place and pushed again.
                                        // convert hands out new or cloned arrays, so the record's
                                        // own arrays are not affected.
                                        item1_array[i] += item2_array[i];
                                    }
                                MyStack.Push(item1_array);
                                break;
                            }
                            if (item2.GetType() == typeof(string[]) && item1.GetType() == typeof(decimal[]))
                            {
                                string[] item1_array = (string[])item2;
                                decimal[] item2_array = (decimal[])item1;
                                if (item2_array.Length == item1_array.Length)
                                    for (int i = 0; i < item1_array.Length; i++)
                                    {
                                        // Example: ["A","B"] + [1,2] gives ["A1","B2"], because
                                        // each decimal is appended in its text form.
                                        item1_array[i] += item2_array[i];
                                    }
                                MyStack.Push(item1_array);
                                break;
                            }
                            if (item2.GetType() == typeof(string[]) && item1.GetType() == typeof(string))
                            {
                                string[] item_array = (string[])item2;
                                string item_string = (string)item1;
                                for (int i = 0; i < item_array.Length; i++)
                                {
                                    // Example: ["A","B"] with "-x" on top gives ["A-x","B-x"].
                                    item_array[i] += item_string;
                                }
                                MyStack.Push(item_array);
                                break;
                            }
                            if (item2.GetType() == typeof(string) && item1.GetType() == typeof(string[]))
                            {
                                string item_string = (string)item2;
                                string[] item_array = (string[])item1;
                                for (int i = 0; i < item_array.Length; i++)
                                {
                                    // The string goes in front. Example: "P" below ["1","2"] gives
                                    // ["P1","P2"].
                                    item_array[i] = item_string + item_array[i];
                                }
                                MyStack.Push(item_array);
                                break;
                            }
                            break;
                        }
                        else
                        {
                            break;
                        }
                    // Negates a bool. A non-bool top is popped and dropped.
                    case "!":
                        if (MyStack.Count > 0)
                        {
                            var vl = MyStack.Pop();
                            if (vl.GetType() == typeof(bool))
                            {
                                bool vl_temp = (bool)vl;
                                MyStack.Push(!vl_temp);
                            }
                            break;
                        }
                        break;
                    // Guard token. A false bool on top clears the stack and ends the whole run
                    // with true, so the remaining tokens of the rule do not apply. A true bool is
                    // consumed, and evaluation continues with the next token. Example: in "X !nu
                    // cont ...", the rule passes when X is blank.
                    case "cont":
                        if (MyStack.Count > 0)
                        {
                            var vl = MyStack.Pop();
                            if (vl.GetType() == typeof(bool))
                            {
                                bool vl_temp = (bool)vl;
                                if (vl_temp == false)
                                {
                                    // The stack is cleared, but MyRemember and notifi keep
                                    // whatever earlier tokens left. The return skips
                                    // staclToString, so remember stays empty.
                                    MyStack.Clear();
                                    return true;
                                }
                            }
                            break;
                        }
                        break;
                    // Regex check that skips blank elements. Each non-blank element of the string
                    // array must match the pattern popped from the top. A null value passes. Types
                    // not listed push true without any check.
                    case "!nr":
                        if (MyStack.Count > 1)
                        {
                            bool re_regex = true;
                            List<int> index_remember_regex = new List<int>();
                            var string_regex = MyStack.Pop();
                            var item1 = MyStack.Pop();
                            if (item1 == null)
                            {
                                MyStack.Push(true);
                                break;
                            }
                            if (item1.GetType() == typeof(string[]) && string_regex.GetType() == typeof(string))
                            {
                                Regex regex = new Regex(string_regex.ToString());
                                var string_array = (string[])item1;
                                for (int i = 0; i < string_array.Length; i++)
                                {
                                    // Example: pattern ^[A-Z]+$ on ["AB","","a"] skips the blank
                                    // and fails at position 3.
                                    if (!string.IsNullOrWhiteSpace(string_array[i]) && !regex.Match(string_array[i]).Success)
                                    {
                                        notifi += string.Format("\r\nSai regex. [{0}] {1}", (i + 1), string_array[i]);
                                        index_remember_regex.Add(i);
                                        re_regex = false;
                                    }
                                }
                            }
                            MyStack.Push(re_regex);
                            if (index_remember_regex.Count > 0)
                                this.configstack(index_remember_regex.ToArray());
                            break;
                        }
                        else
                        {
                            break;
                        }
                    // Looks up a key in a key array and checks the value at the same position. It
                    // pops, from the top, the value array, the key array, the expected value and
                    // the key. A key missing from the key array, or a value that differs, pushes
                    // false. Any null operand ends the whole run with false. Wrong types or arrays
                    // of different length push nothing.
                    case "check2":
                        if (MyStack.Count > 3)
                        {
                            bool re_check = true;
                            var arrValue = MyStack.Pop();
                            var arrKey = MyStack.Pop();
                            var value = MyStack.Pop();
                            var key = MyStack.Pop();
                            if (key == null || value == null || arrKey == null || arrValue == null)
                            {
                                return false;
                            }
                            if (key.GetType() == typeof(string) && value.GetType() == typeof(string) && arrKey.GetType() == typeof(string[]) && arrValue.GetType() == typeof(string[]))
                            {
                                var key_cv = (string)key;
                                var value_cv = (string)value;
                                var arrKey_cv = (string[])arrKey;
                                var arrValue_cv = (string[])arrValue;
                                if (arrKey_cv.Length == arrValue_cv.Length)
                                {
                                    // Only the first occurrence of the key is used. Example: keys
                                    // ["a","b","a"], values ["1","2","3"], key "a" and value "3"
                                    // fail, because index 0 holds "1".
                                    int index = Array.IndexOf(arrKey_cv, key_cv);
                                    if (index > -1)
                                    {
                                        if (arrValue_cv[index] != value_cv)
                                        {
                                            notifi += "\r\n, " + value_cv + " không khớp";
                                            re_check = false;
                                        }
                                    }
                                    else
                                    {
                                        notifi += "\r\n, " + key_cv + " không khớp dừng kiểm tra tiếp theo";
                                        re_check = false;
                                    }
                                    MyStack.Push(re_check);
                                    break;
                                }
                            }
                        }
                        break;
                    // Maps a set of codes through two parallel arrays. At each position where the
                    // source array's code is in the value array, the destination code at that
                    // position is collected once, in order of first appearance. Example: value
                    // ["A","C"], source ["A","B","C"] and destination ["x","y","x"] give ["x"].
                    // When operands are null, of the wrong type, or source and destination differ
                    // in length, an empty string array is pushed instead.
                    case "toastr":
                        if (MyStack.Count > 2)
                        {
                            var arrSrc = MyStack.Pop();
                            var arrDes = MyStack.Pop();
                            var value = MyStack.Pop();
                            if (value != null && arrDes != null && arrSrc != null)
                            {
                                if (value.GetType() == typeof(string[]) && arrDes.GetType() == typeof(string[]) && arrSrc.GetType() == typeof(string[]))
                                {
                                    var value_cv = (string[])value;
                                    var arrDes_cv = (string[])arrDes;
                                    var arrSrc_cv = (string[])arrSrc;
                                    List<string> re = new List<string>();
                                    if (arrSrc_cv.Length == arrDes_cv.Length)
                                        for (int i = 0; i < arrSrc_cv.Length; i++)
                                        {
                                            if (value_cv.Contains(arrSrc_cv[i]))
                                            {
                                                // The duplicate check keeps each destination code
                                                // once, however many source codes lead to it.
                                                if (!re.Contains(arrDes_cv[i])) re.Add(arrDes_cv[i]);
                                            }
                                        }
                                    MyStack.Push(re.ToArray());
                                    break;
                                }
                                MyStack.Push(new string[] { });
                                break;
                            }
                            else
                            {
                                MyStack.Push(new string[] { });
                                break;
                            }
                        }
                        else
                        {
                            // With two or fewer operands nothing is popped, but an empty array is
                            // still pushed, so later tokens find an array here.
                            MyStack.Push(new string[] { });
                            break;
                        }
                    // Lookup by key. For each key in the deepest array, it finds the first equal
                    // key in the middle array and takes the value at that position from the top
                    // array, which may hold strings or decimals. Keys with no match get "" or 0.
                    // Example: keys ["b","z"], lookup keys ["a","b"] and values [1,2] give [2,0].
                    // If the lookup keys and values differ in length, the result keeps its default
                    // elements, null or 0.
                    case "findarray":
                        if (MyStack.Count > 2)
                        {
                            var valueTypeArray = MyStack.Pop();
                            var stringArray1 = MyStack.Pop();
                            var stringArray2 = MyStack.Pop();
                            // Null operands, or types other than these, pop all three values and
                            // push nothing.
                            if (stringArray2 != null && stringArray1 != null && valueTypeArray != null)
                            {
                                if (stringArray2.GetType() == typeof(string[]) && stringArray1.GetType() == typeof(string[]))
                                {
                                    var stringArray_cv1 = (string[])stringArray2;
                                    var stringArray_cv2 = (string[])stringArray1;
                                    if (valueTypeArray.GetType() == typeof(string[]))
                                    {
                                        var valueTypeArray_cv = (string[])valueTypeArray;
                                        var re = new string[stringArray_cv1.Length];
                                        if (stringArray_cv2.Length == valueTypeArray_cv.Length)
                                            for (int i = 0; i < stringArray_cv1.Length; i++)
                                            {
                                                re[i] = "";
                                                for (int j = 0; j < stringArray_cv2.Length; j++)
                                                {
                                                    // Keys are matched by ordinal string equality, and
                                                    // the inner break keeps the first match.
                                                    if (stringArray_cv1[i] == stringArray_cv2[j])
                                                    {
                                                        re[i] = valueTypeArray_cv[j];
                                                        break;
                                                    }
                                                }
                                            }
                                        MyStack.Push(re);
                                        break;
                                    }
                                    if (valueTypeArray.GetType() == typeof(decimal[]))
                                    {
                                        var valueTypeArray_cv = (decimal[])valueTypeArray;
                                        var re = new decimal[stringArray_cv1.Length];
                                        if (stringArray_cv2.Length == valueTypeArray_cv.Length)
                                            for (int i = 0; i < stringArray_cv1.Length; i++)
                                            {
                                                re[i] = 0;
                                                for (int j = 0; j < stringArray_cv2.Length; j++)
                                                {
                                                    if (stringArray_cv1[i] == stringArray_cv2[j])
                                                    {
                                                        re[i] = valueTypeArray_cv[j];
                                                        break;
                                                    }
                                                }
                                            }
                                        MyStack.Push(re);
                                        break;
                                    }
                                }
                                break;
                            }
                            break;
                        }
                        else
                        {
                            break;
                        }
                    // Pops a count n, then n values stored so that stackTemp[0] is the deepest.
                    // The first value is an array of row codes and the second a set of codes. The
                    // rows whose code is in the set are kept, and every further array is cut down
                    // to those rows and pushed back in order. The first two values are not pushed
                    // back. Example: "arn(1,2,3) arn(2,3) ars(a;b;c) 3 filterarray" leaves
                    // ["b","c"].
                    case "filterarray":
                        if (MyStack.Count > 0)
                        {
                            var count_array = MyStack.Pop();
                            if (count_array == null)
                            {
                                break;
                            }
                            if (count_array.GetType() != typeof(decimal))
                            {
                                break;
                            }
                            decimal count_array_cv = (decimal)count_array;
                            // If fewer than n values remain, only the count is consumed and the
                            // stack is otherwise unchanged.
                            if (MyStack.Count >= count_array_cv)
                            {
                                var stackTemp = new object[Convert.ToInt16(count_array_cv)];
                                // Filling from the end keeps the push order, so the value pushed
                                // first lands at index 0.
                                for (int i = stackTemp.Length - 1; i >= 0; i--)
                                    stackTemp[i] = MyStack.Pop();
                                // With n below 2, or when the first two values are not both
                                // decimal arrays or both string arrays, the popped values are
                                // dropped.
                                if (stackTemp.Length >= 2)
                                {
                                    if (stackTemp[0].GetType() == typeof(decimal[]) && stackTemp[1].GetType() == typeof(decimal[]))
                                    {
                                        List<int> temp_index = new List<int>();
                                        decimal[] stackTemp_0_cv = (decimal[])stackTemp[0];
                                        decimal[] stackTemp_1_cv = (decimal[])stackTemp[1];
                                        for (int i = 0; i < stackTemp_0_cv.Length; i++)
                                        {
                                            if (stackTemp_1_cv.Contains(stackTemp_0_cv[i]))
                                            {
                                                temp_index.Add(i);
                                            }
                                        }
                                        // Each further value is filtered by the same row list.
                                        // Values of other types among them are dropped.
                                        for (int i = 2; i < stackTemp.Length; i++)
                                        {
                                            if (stackTemp[i].GetType() == typeof(decimal[]))
                                            {
                                                var stackDecimalTemp = (decimal[])stackTemp[i];
                                                // Every filtered array has one element per kept row,
                                                // so arrays that were parallel before stay parallel
                                                // after.
                                                var re = new decimal[temp_index.Count];
                                                for (int j = 0; j < temp_index.Count; j++)
                                                {
                                                    re[j] = stackDecimalTemp[temp_index[j]];
                                                }
                                                MyStack.Push(re);
                                            }
                                            if (stackTemp[i].GetType() == typeof(string[]))
                                            {
                                                var stackStringTemp = (string[])stackTemp[i];
                                                var re = new string[temp_index.Count];
                                                for (int j = 0; j < temp_index.Count; j++)
                                                {
                                                    re[j] = stackStringTemp[temp_index[j]];
                                                }
                                                MyStack.Push(re);
                                            }
                                        }
                                        break;
                                    }

                                    if (stackTemp[0].GetType() == typeof(string[]) && stackTemp[1].GetType() == typeof(string[]))
                                    {
                                        List<int> temp_index = new List<int>();
                                        string[] stackTemp_0_cv = (string[])stackTemp[0];
                                        string[] stackTemp_1_cv = (string[])stackTemp[1];
                                        for (int i = 0; i < stackTemp_0_cv.Length; i++)
                                        {
                                            if (stackTemp_1_cv.Contains(stackTemp_0_cv[i]))
                                            {
                                                temp_index.Add(i);
                                            }
                                        }
                                        for (int i = 2; i < stackTemp.Length; i++)
                                        {
                                            if (stackTemp[i].GetType() == typeof(decimal[]))
                                            {
                                                var stackDecimalTemp = (decimal[])stackTemp[i];
                                                var re = new decimal[temp_index.Count];
                                                for (int j = 0; j < temp_index.Count; j++)
                                                {
                                                    re[j] = stackDecimalTemp[temp_index[j]];
                                                }
                                                MyStack.Push(re);
                                            }
                                            if (stackTemp[i].GetType() == typeof(string[]))
                                            {
                                                var stackStringTemp = (string[])stackTemp[i];
                                                var re = new string[temp_index.Count];
                                                for (int j = 0; j < temp_index.Count; j++)
                                                {
                                                    re[j] = stackStringTemp[temp_index[j]];
                                                }
                                                MyStack.Push(re);
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        }
                        break;
                    // Same layout as filterarray, but it keeps the rows whose code is not in the
                    // set. With the filterarray example input it leaves ["a"].
                    case "!filterarray":
                        if (MyStack.Count > 0)
                        {
                            var count_array = MyStack.Pop();
                            if (count_array == null)
                            {
                                break;
                            }
                            if (count_array.GetType() != typeof(decimal))
                            {
                                break;
                            }
                            decimal count_array_cv = (decimal)count_array;
                            if (MyStack.Count >= count_array_cv)
                            {
                                var stackTemp = new object[Convert.ToInt16(count_array_cv)];
                                for (int i = stackTemp.Length - 1; i >= 0; i--)
                                    stackTemp[i] = MyStack.Pop();
                                if (stackTemp.Length >= 2)
                                {
                                    if (stackTemp[0].GetType() == typeof(decimal[]) && stackTemp[1].GetType() == typeof(decimal[]))
                                    {
                                        List<int> temp_index = new List<int>();
                                        decimal[] stackTemp_0_cv = (decimal[])stackTemp[0];
                                        decimal[] stackTemp_1_cv = (decimal[])stackTemp[1];
                                        for (int i = 0; i < stackTemp_0_cv.Length; i++)
                                        {
                                            // The negated test is the only difference from
                                            // filterarray. Rows whose code appears in the set are
                                            // removed.
                                            if (!stackTemp_1_cv.Contains(stackTemp_0_cv[i]))
                                            {
                                                temp_index.Add(i);
                                            }
                                        }
                                        for (int i = 2; i < stackTemp.Length; i++)
                                        {
                                            if (stackTemp[i].GetType() == typeof(decimal[]))
                                            {
                                                var stackDecimalTemp = (decimal[])stackTemp[i];
                                                var re = new decimal[temp_index.Count];
                                                for (int j = 0; j < temp_index.Count; j++)
                                                {
                                                    re[j] = stackDecimalTemp[temp_index[j]];
                                                }
                                                MyStack.Push(re);
                                            }
                                            if (stackTemp[i].GetType() == typeof(string[]))
                                            {
                                                var stackStringTemp = (string[])stackTemp[i];
                                                var re = new string[temp_index.Count];
                                                for (int j = 0; j < temp_index.Count; j++)
                                                {
                                                    re[j] = stackStringTemp[temp_index[j]];
                                                }
                                                MyStack.Push(re);
                                            }
                                        }
                                        break;
                                    }

                                    if (stackTemp[0].GetType() == typeof(string[]) && stackTemp[1].GetType() == typeof(string[]))
                                    {
                                        List<int> temp_index = new List<int>();
                                        string[] stackTemp_0_cv = (string[])stackTemp[0];
                                        string[] stackTemp_1_cv = (string[])stackTemp[1];
                                        for (int i = 0; i < stackTemp_0_cv.Length; i++)
                                        {
                                            if (!stackTemp_1_cv.Contains(stackTemp_0_cv[i]))
                                            {
                                                temp_index.Add(i);
                                            }
                                        }
                                        for (int i = 2; i < stackTemp.Length; i++)
                                        {
                                            if (stackTemp[i].GetType() == typeof(decimal[]))
                                            {
                                                var stackDecimalTemp = (decimal[])stackTemp[i];
                                                var re = new decimal[temp_index.Count];
                                                for (int j = 0; j < temp_index.Count; j++)
                                                {
                                                    re[j] = stackDecimalTemp[temp_index[j]];
                                                }
                                                MyStack.Push(re);
                                            }
                                            if (stackTemp[i].GetType() == typeof(string[]))
                                            {
                                                var stackStringTemp = (string[])stackTemp[i];
                                                var re = new string[temp_index.Count];
                                                for (int j = 0; j < temp_index.Count; j++)
                                                {
                                                    re[j] = stackStringTemp[temp_index[j]];
                                                }
                                                MyStack.Push(re);
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        }
                        break;
                    // Discards the top two values and pushes nothing. With fewer than two values
                    // it does nothing.
                    case "tohour":
                        if (MyStack.Count > 1)
                        {
                            MyStack.Pop();
                            MyStack.Pop();
                        }
                        break;
                    // Conditional membership over four arrays, popped top first: the allowed list,
                    // one value per row, a set of codes, and one code per row. A row whose code is
                    // in the set must have its value in the allowed list. Each failing value is
                    // appended to notifi followed by ";". Failing rows are not remembered.
                    // Example: codes [1,2], set [1], values ["x","y"] and list ["y"] fail row 1
                    // and add "x;". With other types, all four are popped and nothing is pushed.
                    case "3in":
                        if (MyStack.Count > 3)
                        {
                            bool re_in = true;
                            var item1 = MyStack.Pop();
                            var item2 = MyStack.Pop();
                            var item3 = MyStack.Pop();
                            var item4 = MyStack.Pop();
                            if (item4.GetType() == typeof(decimal[]) && item3.GetType() == typeof(decimal[]) && item2.GetType() == typeof(string[]) && item1.GetType() == typeof(string[]))
                            {
                                var key_array = (decimal[])item4;
                                var filter_array = (decimal[])item3;
                                var value_array = (string[])item2;
                                var list_array = (string[])item1;
                                for (int i = 0; i < key_array.Length; i++)
                                {
                                    if (filter_array.Contains(key_array[i]))
                                    {
                                        if (!list_array.Contains(value_array[i]))
                                        {
                                            notifi += value_array[i] + ";";
                                            re_in = false;
                                        }
                                    }
                                }
                                MyStack.Push(re_in);
                            }
                            break;
                        }
                        else
                        {
                            break;
                        }
                    // Checks one patient's card details. Thirteen values are popped, so the rule
                    // pushes them in this order: mathe, hoten, ngaysinh, gioitinh, sothe, madkbd,
                    // giatrithetu, giatritheden, makv, tyle, ngayvao, ngayra, matinh. Only the
                    // first three are type-checked. The rest are cast directly, so gioitinh,
                    // ngayvao and ngayra must be decimals and the others strings, with tyle
                    // allowed to be null. Each failed check sets the result to false and puts its
                    // message in front of notifi.
                    case "checkthe":
                        if (MyStack.Count > 2)
                        {
                            bool re = true;

                            var matinh = MyStack.Pop();
                            var ngayra = MyStack.Pop();
                            var ngayvao = MyStack.Pop();
                            var tyle = MyStack.Pop();
                            var makv = MyStack.Pop();
                            var giatritheden = MyStack.Pop();
                            var giatrithetu = MyStack.Pop();
                            var madkbd = MyStack.Pop();
                            var sothe = MyStack.Pop();
                            var gioitinh = MyStack.Pop();
                            var ngaysinh = MyStack.Pop();
                            var hoten = MyStack.Pop();
                            var mathe = MyStack.Pop();
                            if (
                                mathe.GetType() == typeof(string) &&
                                hoten.GetType() == typeof(string) &&
                                ngaysinh.GetType() == typeof(string)
                                )
                            {
                                string mathe_value = (string)mathe;
                                string hoten_value = (string)hoten;
                                string ngaysinh_value = (string)ngaysinh;
                                decimal gioitinh_value = (decimal)gioitinh;
                                string sothe_value = (string)sothe;
                                string madkbd_value = (string)madkbd;
                                string giatrithetu_value = (string)giatrithetu;
                                string giatritheden_value = (string)giatritheden;
                                string makv_value = (string)makv;
                                decimal tyle_value = 0;
                                if (tyle != null) tyle_value = (decimal)tyle;
                                decimal ngaydieutritu = (decimal)ngayvao;
                                decimal ngaydieutriden = (decimal)ngayra;
                                string matinh_value = (string)matinh;
                                // A card code containing ";" fails at once, and no other check
                                // runs.
                                if (mathe_value.Contains(";"))
                                {
                                    re = false;
                                    notifi = $"Nhiều thẻ mã thẻ: {mathe_value}, gt thẻ từ: {giatrithetu_value}, gt thẻ đến {giatritheden_value}; " + notifi;
                                }
                                else if (madkbd_value.EndsWith("000"))
                                {
                                    // Branch taken when madkbd_value ends in "000". The first
                                    // eight digits of the ngayvao and ngayra numbers must equal
                                    // giatrithetu_value and giatritheden_value. Characters 3 and 4
                                    // of the card code must equal matinh_value. A twelve-digit
                                    // ngayvao, for instance, is compared by its leading eight
                                    // digits.
                                    if (ngaydieutritu.ToString().Substring(0, 8) != giatrithetu_value)
                                    {
                                        re = false;
                                        notifi = string.Format("Thẻ tạm ngày vào: {0}, gt thẻ từ: {1}; ", ngaydieutritu, giatrithetu_value) + notifi;
                                    }
                                    if (ngaydieutriden.ToString().Substring(0, 8) != giatritheden_value)
                                    {
                                        re = false;
                                        notifi = $"Thẻ tạm ngày ra viện: {ngaydieutriden}, gt thẻ đến: {giatritheden_value}; " + notifi;
                                    }
                                    // Substring(3, 2) takes the fourth and fifth characters. The
                                    // lookup below uses everything from the sixth character on.
                                    if (mathe_value.Substring(3, 2) != matinh_value)
                                    {
                                        re = false;
                                        notifi = $"Thẻ tạm sai tỉnh: {mathe_value}, tỉnh: {matinh_value}; " + notifi;
                                    }
                                    // tb_thetam.getTheTam is queried with the card code after its
                                    // first five characters. A null reply fails the check with a
                                    // not-found message.
                                    var check_temporarily = tb_thetam.getTheTam(mathe_value.Substring(5));
                                    if (check_temporarily != null)
                                    {
                                        // Names are compared case-insensitively through ToLower.
                                        // Any other spelling difference still fails.
                                        if (check_temporarily.ho_ten.ToLower() != hoten_value.ToLower())
                                        {
                                            re = false;
                                            notifi = $"Thẻ tạm sai họ tên: {hoten_value}, cổng: {check_temporarily.ho_ten}; " + notifi;
                                        }
                                        // Reorders a stored birth date with the day at 0-1, the
                                        // month at 3-4 and the year at 6-9 into year, month, day.
                                        // "dd/MM/yyyy" becomes "yyyyMMdd", which matches the first
                                        // eight characters of ngaysinh_value.
                                        var ngaysinh_cotruten = check_temporarily.ngay_sinh.Substring(6, 4) + check_temporarily.ngay_sinh.Substring(3, 2) +
                                            check_temporarily.ngay_sinh.Substring(0, 2);
                                        if (ngaysinh_cotruten != ngaysinh_value.Substring(0, 8))
                                        {
                                            re = false;
                                            notifi = $"Thẻ tạm sai ngày sinh: {ngaysinh_value}, cổng: {ngaysinh_cotruten}; " + notifi;
                                        }

                                        // A stored gender equal to "Nam" maps to 1, and any other
                                        // text maps to 2, the numeric form held in gioitinh_value.
                                        decimal gioitinh_cotruten = check_temporarily.gioi_tinh == "Nam" ? 1 : 2;
                                        if (gioitinh_cotruten != gioitinh_value)
                                        {
                                            re = false;
                                            notifi = $"Thẻ tạm sai giới tính: {gioitinh_value}, cổng: {gioitinh_cotruten}; " + notifi;
                                        }
                                    }
                                    else
                                    {
                                        re = false;
                                        notifi = $"Không tìm thấy thông tin thẻ tạm {mathe_value}; " + notifi;
                                    }
                                }
                                else
                                {
                                    // Otherwise the card is checked through a BHXH client built
                                    // with the application-wide "hovaten" and "cmnd_number"
                                    // properties. The query sends the card code, the name passed
                                    // through ConvertToVietnameseString, and the first four
                                    // characters of ngaysinh_value.
                                    var hotennhieplieu = System.Windows.Application.Current.Properties["hovaten"].ToString();
                                    var cccd = System.Windows.Application.Current.Properties["cmnd_number"].ToString();
                                    var BH_NEW = new BHXH("USERNAME_PLACEHOLDER", "PASSWORD_PLACEHOLDER", hotennhieplieu, cccd);
                                    BHXH BH = BH_NEW;
                                    CL_Thongtinthe thongtinthekiemtra = new CL_Thongtinthe();
                                    thongtinthekiemtra.maThe = mathe_value;
                                    thongtinthekiemtra.hoTen = hoten_value.ConvertToVietnameseString();
                                    thongtinthekiemtra.ngaySinh = ngaysinh_value.Substring(0, 4);
                                    CL_KQNhanLichSuKCB2024 re1 = BH.checkThe(thongtinthekiemtra, 0);

                                    // This assignment replaces whatever notifi held from earlier
                                    // tokens. Later messages are put in front of it.
                                    notifi = $"maKetQua: {re1.maKetQua}, ghi chú: {re1.ghiChu}; ";

                                    // Codes "000", "003" and "004" run the full field comparison,
                                    // and "130" compares only dates. Every other code fails the
                                    // card, and notifi holds only the result line for it.
                                    switch (re1.maKetQua)
                                    {
                                        case "000":
                                        case "003":
                                        case "004":
                                            // Both names are trimmed and lower-cased before
                                            // comparing.
                                            if (hoten_value.Trim().ToLower() != re1.hoTen.Trim().ToLower())
                                            {
                                                re = false;
                                                notifi = $"Sai họ tên XML: {hoten_value}, Thẻ: {re1.hoTen}; " + notifi;
                                            }
                                            var ngaysinhthe_value = re1.ngaySinh.Trim().DateBH();
                                            // The XML birth date is cut to the length of the
                                            // converted card date. A card date with fewer
                                            // characters therefore compares only that prefix.
                                            if (ngaysinh_value.Substring(0, ngaysinhthe_value.Length) != ngaysinhthe_value)
                                            {
                                                re = false;
                                                notifi = $"Sai ngày sinh XML: {ngaysinh_value}, Thẻ: {re1.ngaySinh}; " + notifi;
                                            }
                                            // Same gender mapping as the local lookup: "Nam" gives
                                            // 1 and anything else gives 2.
                                            decimal gioitinhthe_value = re1.gioiTinh == "Nam" ? 1 : 2;
                                            if (gioitinh_value != gioitinhthe_value)
                                            {
                                                re = false;
                                                notifi = $"Sai giới tính XML: {gioitinh_value}, Thẻ: {re1.gioiTinh}; " + notifi;
                                            }

                                            // The registration code must match exactly, including
                                            // case.
                                            if (madkbd_value != re1.maDKBD)
                                            {
                                                re = false;
                                                notifi = $"Sai mã ĐKBĐ XML: {madkbd_value}, Thẻ: {re1.maDKBD}; " + notifi;
                                            }
                                            // For card codes starting with "TE", giatrithetu_value
                                            // must equal the converted birth date instead of the
                                            // card's own valid-from value.
                                            if (re1.maThe.StartsWith("TE"))
                                            {
                                                if (giatrithetu_value != re1.ngaySinh.DateBH())
                                                {
                                                    re = false;
                                                    notifi = "Sai giá trị thẻ từ XML (Thẻ TE): " + giatrithetu_value
                                                        + $", Thẻ: {re1.ngaySinh}; " + notifi;
                                                }
                                            }
                                            else
                                            {
                                                if (giatrithetu_value != re1.gtTheTu.DateBH())
                                                {
                                                    re = false;
                                                    notifi = $"Sai giá trị thẻ từ XML: {giatrithetu_value}, Thẻ: {re1.gtTheTu}; " + notifi;
                                                }
                                            }
                                            if (giatritheden_value != re1.gtTheDen.DateBH())
                                            {
                                                re = false;
                                                notifi = $"Sai giá trị thẻ đến XML: {giatritheden_value}, Thẻ: {re1.gtTheDen}; " + notifi;
                                            }
                                            // The area code is compared exactly. A record with an
                                            // empty makv fails against any non-empty reply value.
                                            if (makv_value != re1.maKV)
                                            {
                                                re = false;
                                                notifi = $"Sai mã khu vực XML: {makv_value}, Thẻ: {re1.maKV}; " + notifi;
                                            }
                                            break;
                                        case "130":
                                            // Code "130": the first eight characters of
                                            // ngaysinh_value must equal giatrithetu_value, and the
                                            // first eight digits of ngayra must equal
                                            // giatritheden_value.
                                            if (ngaysinh_value.Substring(0, 8) != giatrithetu_value)
                                            {
                                                re = false;
                                                notifi = $"Thẻ tạm ngày sinh: {ngaysinh_value}, gt thẻ từ: {giatrithetu_value}; " + notifi;
                                            }
                                            if (ngaydieutriden.ToString().Substring(0, 8) != giatritheden_value)
                                            {
                                                re = false;
                                                notifi = $"Thẻ tạm ngày ra viện: {ngaydieutriden}, gt thẻ đến: {giatritheden_value}; " + notifi;
                                            }
                                            break;
                                        case "010":
                                        case "051":
                                        case "053":
                                        case "050":
                                        case "060":
                                        case "061":
                                        case "070":
                                            // These codes, and every code not listed, fail the
                                            // card with no field comparison.
                                            re = false;
                                            break;
                                        default:
                                            re = false;
                                            break;
                                    }
                                    // Every earlier treatment in the reply is compared with this
                                    // stay. The bounds are strict, so a stay that starts exactly
                                    // when an earlier one ends does not clash. Example: against an
                                    // earlier stay 100 to 200, admission 150 clashes, discharge
                                    // 150 clashes, and a stay 90 to 210 clashes, but a stay 200 to
                                    // 250 does not.
                                    if (re1.dsLichSuKCB2018 != null)
                                    {
                                        foreach (CL_dsLichSuKCB2018 old_BH in re1.dsLichSuKCB2018)
                                        {
                                            // ngayVao and ngayRa must parse as decimals, because
                                            // decimal.Parse throws otherwise.
                                            decimal ngayvao_bh = decimal.Parse(old_BH.ngayVao);
                                            decimal ngayra_bh = decimal.Parse(old_BH.ngayRa);

                                            if (ngaydieutritu > ngayvao_bh && ngaydieutritu < ngayra_bh)
                                            {
                                                re = false;
                                                notifi = $"Trùng thời gian điều trị XML: {ngaydieutritu}, Cổng: Ngày vào {old_BH.ngayVao} - Ngày ra {old_BH.ngayRa}; " + notifi;
                                            }
                                            if (ngaydieutriden > ngayvao_bh && ngaydieutriden < ngayra_bh)
                                            {
                                                re = false;
                                                notifi = $"Trùng thời gian điều trị XML: {ngaydieutriden}, Cổng: Ngày vào {old_BH.ngayVao} - Ngày ra {old_BH.ngayRa}; " + notifi;
                                            }
                                            if (ngaydieutritu < ngayvao_bh && ngaydieutriden > ngayra_bh)
                                            {
                                                re = false;
                                                notifi = $"Trùng thời gian điều trị XML: {ngaydieutritu} -> {ngaydieutriden}, Cổng: Ngày vào {old_BH.ngayVao} - Ngày ra {old_BH.ngayRa}; " + notifi;
                                            }
                                        }
                                    }
                                }
                                // The result is pushed whichever branch ran. When the first three
                                // values are not strings, all thirteen values are consumed and
                                // nothing is pushed.
                                MyStack.Push(re);
                                break;
                            }
                            break;
                        }
                        else
                        {
                            break;
                        }
                    // Checks records row by row against tb_thetam. Seven values are popped, top
                    // first: ngaysinh, gioitinh, hoten, sothe, matinh, cmndgiamho, hotengiamho.
                    // All are string arrays except matinh, which is a single string, and all are
                    // cast without type checks. Each row must be found and must match
                    // nguoi_giam_ho, so_cccd, the card prefix, ho_ten, gioi_tinh and ngay_sinh of
                    // the stored entry. Each mismatch sets false and puts a message in front of
                    // notifi.
                    case "checkthegcs":
                        if (MyStack.Count > 2)
                        {
                            bool re = true;

                            var ngaysinh = MyStack.Pop();
                            var gioitinh = MyStack.Pop();
                            var hoten = MyStack.Pop();
                            var sothe = MyStack.Pop();
                            var matinh = MyStack.Pop();
                            var cmndgiamho = MyStack.Pop();
                            var hotengiamho = MyStack.Pop();
                            var hotengiamho_array = (string[])hotengiamho;
                            var cmndgiamho_array = (string[])cmndgiamho;
                            var matinh_le = (string)matinh;
                            var sothe_array = (string[])sothe;
                            var hoten_array = (string[])hoten;
                            var gioitinh_array = (string[])gioitinh;
                            var ngaysinh_array = (string[])ngaysinh;
                            // The loop runs over hotengiamho rows, so the other arrays need at
                            // least as many elements.
                            for (int i = 0; i < hotengiamho_array.Length; i++)
                            {
                                // The lookup key is each card number after its first five
                                // characters, as in the single-card check.
                                var check = tb_thetam.getTheTam(sothe_array[i].Substring(5));
                                if (check != null)
                                {
                                    if (check.nguoi_giam_ho.ToLower() != hotengiamho_array[i].ToLower())
                                    {
                                        re = false;
                                        notifi = $"GCS sai họ tên người nuôi dưỡng: {hotengiamho_array[i]}, cổng: {check.nguoi_giam_ho}; " + notifi;
                                    }
                                    if (check.so_cccd != cmndgiamho_array[i])
                                    {
                                        re = false;
                                        notifi = $"GCS sai cccd người nuôi dưỡng: {cmndgiamho_array[i]}, cổng: {check.so_cccd}; " + notifi;
                                    }
                                    // The first five characters of each card number must be "TE1"
                                    // followed by matinh_le. For matinh_le "01" that prefix is
                                    // "TE101".
                                    if ("TE1" + matinh_le != sothe_array[i].Substring(0, 5))
                                    {
                                        re = false;
                                        notifi = $"GCS sai định dạng thẻ: TE1{matinh_le}, thẻ: {sothe_array[i].Substring(0, 5)}; " + notifi;
                                    }
                                    if (check.ho_ten.ToLower() != hoten_array[i].ToLower())
                                    {
                                        re = false;
                                        notifi = $"GCS sai họ tên con: {hoten_array[i]}, cổng: {check.ho_ten}; " + notifi;
                                    }

                                    // Here gender is compared as the text "1" or "2", because
                                    // gioitinh_array holds strings.
                                    var gioitinh_cotruten = check.gioi_tinh == "Nam" ? "1" : "2";
                                    if (gioitinh_cotruten != gioitinh_array[i])
                                    {
                                        re = false;
                                        notifi = $"Thẻ tạm sai giới tính: {gioitinh_array[i]}, cổng: {gioitinh_cotruten}; " + notifi;
                                    }

                                    // Same day-month-year reordering as in checkthe, compared with
                                    // the first eight characters of each row's birth date.
                                    var ngaysinh_cotruten = check.ngay_sinh.Substring(6, 4) + check.ngay_sinh.Substring(3, 2) + check.ngay_sinh.Substring(0, 2);
                                    if (ngaysinh_cotruten != ngaysinh_array[i].Substring(0, 8))
                                    {
                                        re = false;
                                        notifi = $"Thẻ tạm sai ngày sinh: {ngaysinh_array[i].Substring(0, 8)}, cổng: {ngaysinh_cotruten}; " + notifi;
                                    }
                                }
                                else
                                {
                                    re = false;
                                    notifi = $"Không tìm thấy thông tin thẻ tạm {sothe_array[i]}; " + notifi;
                                }
                            }
                            MyStack.Push(re);
                            break;
                        }
                        else
                        {
                            break;
                        }
                    // Subtraction, lower operand minus top, so "10 3 -" gives 7. Decimal arrays
                    // subtract position by position, and a scalar is applied to every element. The
                    // result length follows the lower array, or the array operand in the mixed
                    // cases. Two strings or two string arrays are converted with toDate, and the
                    // difference is pushed in minutes as a decimal. Other type pairs pop both and
                    // push nothing.
                    case "-":
                        if (MyStack.Count > 1)
                        {
                            var item1 = MyStack.Pop();
                            var item2 = MyStack.Pop();
                            if (item2.GetType() == typeof(decimal) && item1.GetType() == typeof(decimal))
                            {
                                decimal re = (decimal)item2 - (decimal)item1;
                                MyStack.Push(re);
                                break;
                            }
                            if (item2.GetType() == typeof(decimal[]) && item1.GetType() == typeof(decimal[]))
                            {
                                var item1_cv = (decimal[])item2;
                                var item2_cv = (decimal[])item1;
                                var re_cv = new decimal[item1_cv.Length];
                                // The top array must have at least as many elements as the lower
                                // one.
                                for (int i = 0; i < item1_cv.Length; i++)
                                {
                                    re_cv[i] = item1_cv[i] - item2_cv[i];
                                }
                                MyStack.Push(re_cv);
                                break;
                            }
                            // Example: 10 minus [1,4] gives [9,6].
                            if (item2.GetType() == typeof(decimal) && item1.GetType() == typeof(decimal[]))
                            {
                                decimal item1_cv = (decimal)item2;
                                var item2_cv = (decimal[])item1;
                                var re_cv = new decimal[item2_cv.Length];
                                for (int i = 0; i < item2_cv.Length; i++)
                                {
                                    re_cv[i] = item1_cv - item2_cv[i];
                                }
                                MyStack.Push(re_cv);
                                break;
                            }
                            if (item2.GetType() == typeof(decimal[]) && item1.GetType() == typeof(decimal))
                            {
                                var item1_cv = (decimal[])item2;
                                decimal item2_cv = (decimal)item1;
                                var re_cv = new decimal[item1_cv.Length];
                                for (int i = 0; i < item1_cv.Length; i++)
                                {
                                    re_cv[i] = item1_cv[i] - item2_cv;
                                }
                                MyStack.Push(re_cv);
                                break;
                            }
                            if (item2.GetType() == typeof(string) && item1.GetType() == typeof(string))
                            {
                                string item1_cv = (string)item2;
                                string item2_cv = (string)item1;
                                // TotalMinutes keeps fractions, so a 90-second gap gives 1.5.
                                var result = item1_cv.toDate() - item2_cv.toDate();
                                MyStack.Push(Convert.ToDecimal(result.TotalMinutes));
                                break;
                            }
                            if (item2.GetType() == typeof(string[]) && item1.GetType() == typeof(string[]))
                            {
                                string[] item1_cv = (string[])item2;
                                string[] item2_cv = (string[])item1;
                                var re_cv = new decimal[item1_cv.Length];
                                for (int i = 0; i < item1_cv.Length; i++)
                                {
                                    // Each pair of elements at the same position gives one minute
                                    // difference. The top array must be at least as long as the
                                    // lower one.
                                    var result = item1_cv[i].toDate() - item2_cv[i].toDate();
                                    re_cv[i] = Convert.ToDecimal(result.TotalMinutes);
                                }
                                MyStack.Push(re_cv);
                                break;
                            }
                            break;
                        }
                        else
                        {
                            break;
                        }
                    // Passes when no element of the string array contains the text on top. The
                    // first element that does contain it is appended to notifi, and the scan ends
                    // with false. Example: ["abc","xyz"] with "y" fails on "xyz". Other type pairs
                    // pop both and push nothing.
                    case "contains":
                        if (MyStack.Count > 1)
                        {
                            var item1 = MyStack.Pop();
                            var item2 = MyStack.Pop();
                            if (item2.GetType() == typeof(string[]) && item1.GetType() == typeof(string))
                            {
                                string[] item2_cv = (string[])item2;
                                var item1_cv = (string)item1;
                                bool re_contains = true;
                                foreach (var item_cv in item2_cv)
                                {
                                    // string.Contains is an ordinal, case-sensitive search, so "Y"
                                    // does not match "xyz".
                                    if (item_cv.Contains(item1_cv))
                                    {
                                        notifi += item_cv;
                                        re_contains = false;
                                        break;
                                    }
                                }
                                MyStack.Push(re_contains);
                                break;
                            }
                            break;
                        }
                        else
                        {
                            break;
                        }
                    // Pops a count n and moves n values from MyStack to MyRemember, top first, so
                    // the value that was on top ends up lowest among them. Example: a stack of a b
                    // c with "2 tomemorry" moves c then b, leaving b on top of MyRemember. The
                    // token needs at least one value besides the count, and when fewer than n
                    // remain only the count is consumed.
                    case "tomemorry":
                        if (MyStack.Count > 1)
                        {
                            var item1 = MyStack.Pop();
                            if (item1.GetType() == typeof(decimal))
                            {
                                decimal item_cv = (decimal)item1;
                                // The count may be fractional. The loop moves values while i is
                                // below it, so 1.5 moves two values.
                                if (MyStack.Count >= item_cv)
                                    for (int i = 0; i < item_cv; i++)
                                        MyRemember.Push(MyStack.Pop());
                            }
                            break;
                        }
                        break;
                    // Reverse of tomemorry. It pops a count n and moves n values back from
                    // MyRemember onto MyStack, which restores their original order. The count must
                    // still have at least one value below it on MyStack, even though the moved
                    // values come from MyRemember.
                    case "tostack":
                        if (MyStack.Count > 1)
                        {
                            var item1 = MyStack.Pop();
                            if (item1.GetType() == typeof(decimal))
                            {
                                decimal item_cv = (decimal)item1;
                                if (MyRemember.Count >= item_cv)
                                    for (int i = 0; i < item_cv; i++)
                                        MyStack.Push(MyRemember.Pop());
                            }
                            break;
                        }
                        break;
                    // Pops, top first, the target, a length and a start, so the rule pushes start,
                    // length, target. A string is cut only when it is long enough; otherwise
                    // nothing is pushed. Each element of a string array is cut in place when long
                    // enough and kept whole otherwise. Example: start 2 and length 3 on "ABCDEFGH"
                    // give "CDE", while an element "ABC" stays "ABC".
                    case "substring":
                        if (MyStack.Count > 2)
                        {
                            var item1 = MyStack.Pop();
                            var item2 = MyStack.Pop();
                            var item3 = MyStack.Pop();
                            if (item3.GetType() == typeof(decimal) && item2.GetType() == typeof(decimal))
                            {
                                decimal item_start = (decimal)item3;
                                decimal item_length = (decimal)item2;
                                if (item1.GetType() == typeof(string))
                                {
                                    string item_cv = item1.ToString();
                                    // The guard requires start plus length to fit inside the text,
                                    // so Substring below always gets a valid range for
                                    // non-negative values.
                                    if (item_cv.Length >= item_start + item_length)
                                        MyStack.Push(item_cv.Substring((int)item_start, (int)item_length));
                                }
                                if (item1.GetType() == typeof(string[]))
                                {
                                    var item_cv = (string[])item1;
                                    for (int i = 0; i < item_cv.Length; i++)
                                    {
                                        if (item_cv[i].Length >= item_start + item_length)
                                            item_cv[i] = item_cv[i].Substring((int)item_start, (int)item_length);
                                    }
                                    MyStack.Push(item_cv);
                                }
                            }
                            break;
                        }
                        else
                        {
                            break;
                        }
                    // Any other token is an operand. convert may push null when the token names no
                    // readable property, and the null checks of later operators handle that case.
                    default:
                        MyStack.Push(convert(item));
                        break;
                }
            }
            // A run gives a result only when exactly one value is left and it is a bool.
            // MyRemember is rendered only in that case.
            if (MyStack.Count == 1)
            {
                var result = MyStack.Pop();
                if (result.GetType() == typeof(bool))
                {
                    remember = staclToString();
                    return (bool)result;
                }
            }
            // Any other final stack, whether empty, holding several values or holding a non-bool,
            // is reported as not checkable and gives false.
            notifi += "\r\n Không kiểm được!!!";
            return false;
        }
        /// <summary>
        /// Drains MyRemember into text, top first. Scalars become "v;" and arrays become
        /// "\tv1\tv2;". Values of other types add nothing. Example: with ["a","b"] on top and 5
        /// below, the result is "\ta\tb;5;". MyRemember is empty afterwards.
        /// </summary>
        string staclToString()
        {
            string re = "";
            while (MyRemember.Count > 0)
            {
                object item = MyRemember.Pop();
                if ((item.GetType() == typeof(decimal) || item.GetType() == typeof(string)))
                {
                    re += string.Format("{0};", item);
                }
                // Each array element is preceded by a tab, and the array is closed by one ";".
                if ((item.GetType() == typeof(decimal[])))
                {
                    decimal[] item_cv = (decimal[])item;
                    for (int i = 0; i < item_cv.Length; i++)
                    {
                        re += string.Format("\t{0}", item_cv[i]);
                    }
                    re += ";";
                }
                if ((item.GetType() == typeof(string[])))
                {
                    string[] item_cv = (string[])item;
                    for (int i = 0; i < item_cv.Length; i++)
                    {
                        re += "\t" + item_cv[i];
                    }
                    re += ";";
                }
            }
            return re;
        }

        /// <summary>
        /// Turns one operand token into a stack value. A token that parses as a decimal is a
        /// number. Otherwise the first three characters pick a form. For the tagged forms, the body
        /// is the text between the fourth character and the last one, so the character after the
        /// tag and the final character are both dropped. num reads a property as decimal or
        /// decimal[], arn and ars give literal arrays, spl splits a property on ";", str gives
        /// literal text, and any other token is a plain property name. Returns null when no form
        /// applies.
        /// </summary>
        public object convert(string input)
        {
            // decimal.TryParse with no culture argument uses the current culture, so the decimal
            // separator follows the machine's settings.
            if (decimal.TryParse(input, out decimal result))
            {
                return result;
            }
            // Only the first three characters choose the form. A property whose name starts with
            // one of these tags is read through that form rather than by plain name.
            switch (input.Substring(0, 3))
            {
                case "num":
                    // Example: "num[ABC]" has length 8, so Substring(4, 3) yields the property
                    // name "ABC".
                    var dem = properties.Where(x => x.Name == input.Substring(4, input.Length - 5));
                    if (dem.Any())
                    {
                        var re = dem.First().GetValue(hoso);
                        // A null property value counts as 0.
                        if (re == null)
                        {
                            return 0m;
                        }
                        // A string that does not parse falls through, and the token gives null.
                        if (re.GetType() == typeof(string))
                        {
                            if (decimal.TryParse(re.ToString(), out decimal result1))
                            {
                                return result1;
                            }
                        }
                        if (re.GetType() == typeof(string[]))
                        {

                            // The array is cloned before blanks are replaced by "0", so the
                            // record's own array is not altered. decimal.Parse then throws on any
                            // other non-numeric element.
                            var re_cv = (string[])((string[])re).Clone();
                            for (int i = 0; i < re_cv.Length; i++)
                            {
                                if (string.IsNullOrWhiteSpace(re_cv[i])) re_cv[i] = "0";
                            }
                            decimal[] results = Array.ConvertAll(re_cv, decimal.Parse);
                            return results;
                        }
                    }
                    break;
                case "arn":
                    // Example: "arn(1,,3)" gives [1,0,3], with blank entries becoming 0.
                    var split = input.Substring(4, input.Length - 5).Split(',');
                    for (int i = 0; i < split.Length; i++)
                    {
                        if (string.IsNullOrWhiteSpace(split[i])) split[i] = "0";
                    }
                    return Array.ConvertAll(split, decimal.Parse);
                case "ars":
                    // Splits on ";" and keeps empty entries, so "ars(a;;b)" gives ["a","","b"].
                    return input.Substring(4, input.Length - 5).Split(';');

                case "spl":
                    var split_array = properties.Where(x => x.Name == input.Substring(4, input.Length - 5));
                    if (split_array.Any())
                    {
                        var re = split_array.First().GetValue(hoso);
                        // A null property gives null, which later operators treat as a missing
                        // operand.
                        if (re == null) return null;
                        if (re.GetType() == typeof(string))
                        {
                            return re.ToString().Split(';');
                        }
                        else if (re.GetType() == typeof(string[]))
                        {
                            // Each element is split on ";" and duplicates are removed. Example:
                            // ["a;b","b;c"] gives the three values a, b and c.
                            var arr = (string[])re;
                            List<string> list = new List<string>();
                            for (int i = 0; i < arr.Length; i++)
                            {
                                list.AddRange(arr[i].Split(';'));
                            }
                            return list.Distinct().ToArray();
                        }
                        else
                        {
                            return null;
                        }
                    }
                    break;
                case "str":
                    // "~" stands for a space inside a literal, because spaces separate tokens.
                    // "str(a~b)" gives "a b".
                    return input.Substring(4, input.Length - 5).Replace("~", " ");
                default:
                    // A plain token must equal a property name exactly, with ordinal,
                    // case-sensitive comparison.
                    var dem1 = properties.Where(x => x.Name == input);

                    if (dem1.Any())
                    {
                        var re = dem1.First().GetValue(hoso);
                        if (re == null)
                        {
                            // A null property becomes an empty string, so string operators receive
                            // a blank value rather than null.
                            return "";
                        }
                        if (re.GetType() == typeof(string))
                        {

                            return re.ToString();
                        }
                        if (re.GetType() == typeof(string[]))
                        {
                            // The array is cloned so that operators changing arrays in place, such
                            // as "+" and "substring", leave the record untouched.
                            return ((string[])re).Clone();
                        }
                        // Properties of any other type give null.
                        return null;
                    }
                    break;
            }
            return null;
        }
    }
}
