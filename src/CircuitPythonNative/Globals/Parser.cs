/*
 * Turns the lexer's token stream into a tree of parse nodes by recursive descent. The local
 * functions of mp_parse share one parser_t: each step pushes finished nodes on its growing stack,
 * and make() moves the top n entries into a struct node. Struct nodes live in a chain of memory
 * chunks that the caller owns and frees with mp_parse_tree_clear. Small ints, names, short strings
 * and keyword tokens are encoded directly in the node value. Statements go through
 * small_statement; expressions descend from test through logic and binary to trailers and atom.
 */
using static CircuitPythonNative.Globals.parse_item;
namespace CircuitPythonNative;
/// Parse nodes are longs: 0 null; odd: small int pn >> 1 (also MP_BINARY_OP_*/MP_UNARY_OP_* operators); (pn & 3) == 2: leaf of
/// kind pn & 15 (ID/STRING/BYTES: qstr, TOKEN: MP_TOKEN_*), argument pn >> 4; else mp_parse_node_struct_t* whose children are
/// the nodes given to node() or left on the stack for make() below (try_stmt: [body, else?, finally?, except_clause...]).
public static unsafe partial class Globals
{
    public const long MP_PARSE_NODE_SMALL_INT = 1, MP_PARSE_NODE_ID = 2, MP_PARSE_NODE_STRING = 6,
        MP_PARSE_NODE_BYTES = 10, MP_PARSE_NODE_TOKEN = 14, MP_PARSE_QSTR_MAX_LEN = 100;
    public const int RULE_file_input = 1, RULE_single_input = 2, RULE_eval_input = 3, RULE_suite = 4, RULE_expr_stmt = 5, RULE_assign = 6, RULE_augassign = 7,
        RULE_pass = 8, RULE_break = 9, RULE_continue = 10, RULE_del_stmt = 11, RULE_return_stmt = 12, RULE_raise_stmt = 13, RULE_global_stmt = 14,
        RULE_nonlocal_stmt = 15, RULE_assert_stmt = 16, RULE_import_name = 17, RULE_import_as = 18, RULE_import_from = 19, RULE_if_stmt = 20,
        RULE_while_stmt = 21, RULE_for_stmt = 22, RULE_try_stmt = 23, RULE_except_clause = 24, RULE_with_stmt = 25, RULE_with_item = 26, RULE_funcdef = 27,
        RULE_classdef = 28, RULE_params = 30, RULE_param = 31, RULE_param_star = 32, RULE_param_dstar = 33, RULE_lambdef = 34,
        RULE_cond_expr = 35, RULE_or_test = 36, RULE_and_test = 37, RULE_not_test = 38, RULE_comparison = 39, RULE_binary_op = 40, RULE_unary_op = 41,
        RULE_star_expr = 42, RULE_yield_expr = 43, RULE_yield_from = 44, RULE_tuple = 45, RULE_list = 46, RULE_dict = 47, RULE_dict_item = 48,
        RULE_list_comp = 49, RULE_generator = 50, RULE_dict_comp = 51, RULE_comp_for = 52, RULE_comp_if = 53, RULE_call = 54, RULE_arglist = 55,
        RULE_arg_star = 56, RULE_arg_dstar = 57, RULE_arg_keyword = 58, RULE_attr = 59, RULE_subscript = 60, RULE_slice = 61, RULE_const_object = 62;
    /// <summary>
    /// Small ints (odd) and ID/STRING/BYTES/TOKEN leaves have nonzero low two bits, while struct
    /// pointers are taken to be 4-byte aligned and so have zero low bits.
    /// </summary>
    public static bool MP_PARSE_NODE_IS_LEAF(long pn) => (pn & 3) != 0;
    public static bool MP_PARSE_NODE_IS_STRUCT(long pn) => pn != 0 && (pn & 3) == 0;
    public static long MP_PARSE_NODE_LEAF_SMALL_INT(long pn) => pn >> 1;
    public static long MP_PARSE_NODE_LEAF_KIND(long pn) => (pn & 1) != 0 ? MP_PARSE_NODE_SMALL_INT : pn & 15;
    public static long MP_PARSE_NODE_LEAF_ARG(long pn) => pn >> 4;
    public static bool MP_PARSE_NODE_IS_ID(long pn) => (pn & 15) == MP_PARSE_NODE_ID;
    /// <summary>
    /// E.g. an ID leaf for qstr 5 is 5 &lt;&lt; 4 | 2 = 82.
    /// </summary>
    public static long mp_parse_node_new_leaf(long kind, long arg) => (arg << 4) | kind;
    public static mp_parse_node_struct_t* MP_PARSE_NODE_STRUCT(long pn) => (mp_parse_node_struct_t*)pn;
    public static int MP_PARSE_NODE_STRUCT_KIND(mp_parse_node_struct_t* pns) => pns->kind_num_nodes & 0xff;
    public static int MP_PARSE_NODE_STRUCT_NUM_NODES(mp_parse_node_struct_t* pns) => pns->kind_num_nodes >> 8;
    public static long* MP_PARSE_NODE_STRUCT_NODES(mp_parse_node_struct_t* pns) => &pns->nodes;
    /// <summary>
    /// pn == 1 is the small-int leaf for 0; False and None tokens are also false.
    /// </summary>
    public static byte mp_parse_node_is_const_false(GlobalData* data, long pn) => (byte)(pn == 1 || pn >> 4 is MP_TOKEN_KW_FALSE or MP_TOKEN_KW_NONE && (pn & 15) == MP_PARSE_NODE_TOKEN ? 1 : 0);
    /// <summary>
    /// True, or any small int other than 0.
    /// </summary>
    public static byte mp_parse_node_is_const_true(GlobalData* data, long pn) => (byte)(pn == (MP_TOKEN_KW_TRUE << 4 | MP_PARSE_NODE_TOKEN) || (pn & 1) != 0 && pn != 1 ? 1 : 0);
    /// <summary>
    /// Returns the node value itself as the object, which relies on small-int leaves using the same
    /// value &lt;&lt; 1 | 1 bits as small-int objects.
    /// </summary>
    public static byte mp_parse_node_get_int_maybe(GlobalData* data, long pn, byte** o) { if ((pn & 1) != 0) *o = (byte*)pn; return (byte)(pn & 1); }
    /// The children of a struct node of kind pn_kind, or pn itself as a list of one (none for null).
    public static int mp_parse_node_extract_list(GlobalData* data, long* pn, long pn_kind, long** nodes)
    {
        bool list = compile_kind(data, *pn) == pn_kind; *nodes = list ? compile_nodes(data, *pn) : pn;
        return list ? compile_count(data, *pn) : *pn == 0 ? 0 : 1;
    }
    static void mp_lexer_raise(GlobalData* data, mp_lexer_t* lex, _mp_obj_type_t* type, compressed_string_t* message)
    { var exc = mp_obj_new_exception_msg(data, type, message); if (lex != null) mp_obj_exception_add_traceback(data, exc, lex->source_name, lex->tok_line, MP_QSTR__lt_module_gt_); nlr_jump(data, exc); }
    internal enum parse_item { expression, target, subscript, argument, parameter, name, import, dotted_import, with_item, dict_item }
    /// The rule (+ 64) of a statement keyword, or 0.
    static int parse_statement_rule(long t) => t is >= MP_TOKEN_KW_ASSERT and <= MP_TOKEN_KW_WITH ? "PI\\J[K@@@@VSNTQ@@@O@@HMLWUY"u8[(int)(t - MP_TOKEN_KW_ASSERT)] - 64 : 0;
    /// Recursive descent: local functions push finished nodes on p->stack; make() turns the last n into a struct node.
    public static Struct2_i64__mp_parse_chunk_tp mp_parse(GlobalData* data, mp_lexer_t* lex, int input_kind)
    {
        // The stack starts at 16 longs (128 bytes). comma records whether the last items() run
        // ended with a comma; list() and display() read it to tell x from x, (a one-element
        // tuple).
        var p = m_new_obj<parser_t>(data); bool comma = false;
        *p = new() { lex = lex, stack_alloc = 16, stack = (long*)m_malloc(data, 128, 0) }; data->mp_state_ctx.parser_state = p;
        long peek() => lex->tok_kind;
        long line() => lex->tok_line;
        // Token kinds that can begin an expression; items() uses this to decide whether another
        // item follows, e.g. after a trailing comma.
        bool parse_starts_expression() => peek() is >= MP_TOKEN_NAME and <= MP_TOKEN_KW_TRUE or >= MP_TOKEN_OP_PLUS and <= MP_TOKEN_OP_STAR
            or MP_TOKEN_KW_NOT or MP_TOKEN_KW_LAMBDA or MP_TOKEN_OP_TILDE or MP_TOKEN_OP_DBL_STAR or MP_TOKEN_DEL_PAREN_OPEN or MP_TOKEN_DEL_BRACKET_OPEN or MP_TOKEN_DEL_BRACE_OPEN;
        void consume() => mp_lexer_to_next(data, lex);
        bool accept(long kind) { if (peek() != kind) return false; consume(); return true; }
        void expect(long kind) { if (!accept(kind)) error(); }
        void error(bool indent = false)
        {
            // The raise unwinds out of mp_parse, so parser_state is cleared first.
            long t = peek(); var e = &data->objexcept; data->mp_state_ctx.parser_state = null;
            // IndentationError covers a missing indented block, an unexpected indent and a dedent
            // mismatch; every other case is a SyntaxError.
            mp_lexer_raise(data, lex, indent || t is MP_TOKEN_INDENT or MP_TOKEN_DEDENT_MISMATCH ? &e->mp_type_IndentationError : &e->mp_type_SyntaxError,
                MP_ERROR_TEXT(data, indent ? "expected an indented block"u8 : t == MP_TOKEN_INDENT ? "unexpected indent"u8 : t == MP_TOKEN_DEDENT_MISMATCH
                ? "unindent doesn't match any outer indent level"u8 : t == MP_TOKEN_LONELY_STRING_OPEN ? "unterminated string literal"u8 : "invalid syntax"u8));
        }
        // Small-int node encoding, e.g. small(3) = 7.
        static long small(long value) => value << 1 | 1;
        long leaf(long kind) => mp_parse_node_new_leaf(kind, qstr_from_strn(data, lex->tok_buf, lex->tok_len));
        // The stack doubles when full, e.g. 16 entries become 32 (256 bytes).
        void push(long pn) { if (p->stack_len == p->stack_alloc) p->stack = (long*)m_realloc(data, (byte*)p->stack, 8 * (p->stack_alloc *= 2)); p->stack[p->stack_len++] = pn; }
        long pop() => p->stack[--p->stack_len];
        long make(int rule, long n, long l)
        {
            // Each struct node takes 8 header bytes plus 8 per child, e.g. 3 children take 32
            // bytes. Chunks hold at least 4096 bytes; when the current chunk lacks room, a new one
            // goes to the front of p->chunk, and a bigger node gets a chunk of its own size.
            long size = 8 + 8 * n, alloc = Math.Max(size, 4096); var c = p->chunk;
            if (c == null || c->used + size > c->alloc) { c = (mp_parse_chunk_t*)m_malloc(data, sizeof(mp_parse_chunk_t) + alloc, 0); *c = new() { next = p->chunk, alloc = alloc }; p->chunk = c; }
            var pns = (mp_parse_node_struct_t*)((byte*)(c + 1) + c->used);
            // E.g. RULE_binary_op (40) with 3 children gives kind_num_nodes = 40 | 3 << 8 = 808.
            c->used += size; *pns = new() { source_line = (int)l, kind_num_nodes = rule | (int)(n << 8) };
            // The children are the top n stack entries in push order, and they are popped here.
            Buffer.MemoryCopy(p->stack + (p->stack_len -= n), &pns->nodes, 8 * n, 8 * n); return (long)pns;
        }
        // C# evaluates the arguments left to right, so children are parsed in source order, and
        // any nodes they push are already consumed before node() pushes them.
        long node(int rule, long l, params ReadOnlySpan<long> k) { foreach (var x in k) push(x); return make(rule, k.Length, l); }
        long test_if(bool b) => b ? test() : 0;
        long items(parse_item kind)
        {
            long n = 0;
            // Parses comma-separated items while the next token can start one (a subscript may
            // also start with ':'). Returns the count and leaves comma set if a trailing comma
            // ended the list; e.g. "a, b," gives 2 with comma true, and no items give 0 with comma
            // false.
            for (comma = false; parse_starts_expression() || kind == subscript && peek() == MP_TOKEN_DEL_COLON; n++) { push(item(kind)); if (!(comma = accept(MP_TOKEN_DEL_COMMA))) return n + 1; }
            return n;
        }
        long item(parse_item kind)
        {
            long l = line(), x;
            switch (kind)
            {
                // Names come back as ID leaves through atom().
                case name: if (peek() != MP_TOKEN_NAME) error(); return atom();
                case import or dotted_import or with_item:
                    x = kind == import ? item(name) : kind == with_item ? test() : dotted_name();
                    // The three kinds are name [as name] for import, dotted.name [as name] for
                    // dotted_import, and expr [as target] for with_item; the second child is 0
                    // without 'as'.
                    return node(kind == with_item ? RULE_with_item : RULE_import_as, l, x, !accept(MP_TOKEN_KW_AS) ? 0 : kind == with_item ? binary(0) : item(name));
                case dict_item: x = test(); expect(MP_TOKEN_DEL_COLON); return node(RULE_dict_item, l, x, test());
                case parameter or argument:
                    int stars = accept(MP_TOKEN_OP_STAR) ? 1 : accept(MP_TOKEN_OP_DBL_STAR) ? 2 : 0;
                    // A lone '*' parameter has no name and gets 0.
                    x = kind == argument ? test() : stars == 1 && peek() != MP_TOKEN_NAME ? 0 : item(name);
                    // Parameters become [name, 0, default or 0] under RULE_param, RULE_param_star
                    // or RULE_param_dstar, chosen by the star count; only plain ones take a
                    // default.
                    if (kind == parameter) return node(RULE_param + stars, l, x, 0, test_if(stars == 0 && accept(MP_TOKEN_DEL_EQUAL)));
                    // For arguments, *x and **x become arg_star and arg_dstar, and name=value
                    // becomes arg_keyword only when the parsed expression is a bare name.
                    return stars > 0 ? node(RULE_arg_star + stars - 1, l, x) : MP_PARSE_NODE_IS_ID(x) && accept(MP_TOKEN_DEL_EQUAL) ? node(RULE_arg_keyword, l, x, test()) : x;
                case subscript:
                    x = test_if(peek() != MP_TOKEN_DEL_COLON);
                    // Slices are [start, stop, step] with 0 for a missing part, e.g. a[::2] gives
                    // slice(0, 0, 2) and a[1:] gives slice(1, 0, 0).
                    return !accept(MP_TOKEN_DEL_COLON) ? x : node(RULE_slice, l, x, test_if(parse_starts_expression()), test_if(accept(MP_TOKEN_DEL_COLON) && parse_starts_expression()));
                // Targets are parsed at the binary level so that comparisons are not consumed,
                // which keeps the 'in' of a for loop free; *x becomes star_expr.
                default: return accept(MP_TOKEN_OP_STAR) ? node(RULE_star_expr, l, binary(0)) : kind == target ? binary(0) : test();
            }
        }
        long dotted_name()
        {
            byte* t = stackalloc byte[256]; long n = 0;
            do { if (peek() != MP_TOKEN_NAME || n + lex->tok_len > 255) error(); Buffer.MemoryCopy(lex->tok_buf, t + n, 256, lex->tok_len); n += lex->tok_len; t[n++] = (byte)'.'; consume(); }
            while (accept(MP_TOKEN_DEL_PERIOD));
            // Each name is followed by a '.', and n - 1 drops the last one; e.g. a.b builds "a.b."
            // and interns "a.b". The joined name must fit in 255 bytes.
            return mp_parse_node_new_leaf(MP_PARSE_NODE_ID, qstr_from_strn(data, t, n - 1));
        }
        // One item without a comma is returned as itself; otherwise the items form a tuple, so "a"
        // stays a while "a," and "a, b" become tuples.
        long list(parse_item kind) { long l = line(), n = items(kind); if (n == 0) error(); return n == 1 && !comma ? pop() : make(RULE_tuple, n, l); }
        long test()
        {
            long l = line(), x, y;
            // lambda parameters run up to ':' and share the parameter rules of def.
            if (accept(MP_TOKEN_KW_LAMBDA)) { x = make(RULE_params, items(parameter), l); expect(MP_TOKEN_DEL_COLON); return node(RULE_lambdef, l, x, test()); }
            x = logic(MP_TOKEN_KW_OR);
            if (!accept(MP_TOKEN_KW_IF)) return x;
            // x if y else z gives cond_expr [x, y, z]. The condition is parsed without a nested
            // conditional, and the else branch may hold one.
            y = logic(MP_TOKEN_KW_OR); expect(MP_TOKEN_KW_ELSE); return node(RULE_cond_expr, l, x, y, test());
        }
        long logic(long keyword)
        {
            long l = line(), n = 0, op, t;
            if (keyword == MP_TOKEN_KW_NOT)
            {
                // keyword OR parses and-tests joined by 'or', AND parses not-tests joined by
                // 'and', and NOT parses 'not' or a comparison chain.
                if (accept(MP_TOKEN_KW_NOT)) return node(RULE_not_test, l, logic(keyword));
                for (push(binary(0)); ; n += 2)
                {
                    t = peek();
                    // A comparison chain pushes operand, operator as small int, operand and so on,
                    // e.g. a < b < c gives 5 children. Operator tokens map to binary ops by
                    // offset, so LESS..NOT_EQUAL and IN, IS must follow the MP_BINARY_OP_* order.
                    op = t is >= MP_TOKEN_OP_LESS and <= MP_TOKEN_OP_NOT_EQUAL ? t - MP_TOKEN_OP_LESS + MP_BINARY_OP_LESS
                        : t is MP_TOKEN_KW_IN or MP_TOKEN_KW_IS ? t - MP_TOKEN_KW_IN + MP_BINARY_OP_IN : t == MP_TOKEN_KW_NOT ? MP_BINARY_OP_NOT_IN : -1;
                    if (op < 0) return n == 0 ? pop() : make(RULE_comparison, n + 1, l);
                    consume();
                    if (op == MP_BINARY_OP_NOT_IN) expect(MP_TOKEN_KW_IN);
                    // 'not' must be followed by 'in', and 'is' followed by 'not' becomes is not.
                    push(small(op == MP_BINARY_OP_IS && accept(MP_TOKEN_KW_NOT) ? MP_BINARY_OP_IS_NOT : op)); push(binary(0));
                }
            }
            // ++n only counts operands, and the loop continues while the keyword follows; a single
            // operand is returned unwrapped.
            do push(logic(keyword == MP_TOKEN_KW_OR ? MP_TOKEN_KW_AND : MP_TOKEN_KW_NOT)); while (++n > 0 && accept(keyword));
            return n == 1 ? pop() : make(keyword == MP_TOKEN_KW_OR ? RULE_or_test : RULE_and_test, n, l);
        }
        long binary(int level)
        {
            long l = line(), t = peek(), x, v;
            if (level < 6)
            {
                // Levels 0..5 are binary precedence levels: the digit table gives each operator
                // token from PIPE to PERCENT its level. The loop makes operators left-associative,
                // e.g. a - b - c is (a - b) - c.
                for (x = binary(level + 1); (t = peek()) is >= MP_TOKEN_OP_PIPE and <= MP_TOKEN_OP_PERCENT && "012334455555"u8[(int)(t - MP_TOKEN_OP_PIPE)] - '0' == level;)
                { consume(); x = node(RULE_binary_op, l, x, small(t - MP_TOKEN_OP_PIPE + MP_BINARY_OP_OR), binary(level + 1)); }
                return x;
            }
            long op = t is MP_TOKEN_OP_PLUS or MP_TOKEN_OP_MINUS ? t - MP_TOKEN_OP_PLUS + MP_UNARY_OP_POSITIVE : t == MP_TOKEN_OP_TILDE ? MP_UNARY_OP_INVERT : -1;
            // ** binds tighter than a unary sign on its left and takes a unary operand on its
            // right, e.g. -x ** 2 is -(x ** 2) and 2 ** -1 is allowed. Parsing the right side at
            // level 6 also makes ** right-associative.
            if (op < 0) { x = trailers(); return accept(MP_TOKEN_OP_DBL_STAR) ? node(RULE_binary_op, l, x, small(MP_BINARY_OP_POWER), binary(6)) : x; }
            consume(); x = binary(6); v = x >> 1;
            // Unary +, - and ~ on a small-int leaf are folded at parse time, e.g. -3 becomes
            // small(-3). MP_SMALL_INT_MIN is left unfolded because its negation would not fit.
            return (x & 1) == 0 || v == MP_SMALL_INT_MIN ? node(RULE_unary_op, l, small(op), x) : small(op == MP_UNARY_OP_NEGATIVE ? -v : op == MP_UNARY_OP_INVERT ? ~v : v);
        }
        long trailers()
        {
            // Calls, attributes and subscriptions chain left to right, e.g. a.b(c)[d] is
            // subscript(call(attr(a, b), arglist), d).
            long l = line(), x = atom();
            while (true)
                if (peek() == MP_TOKEN_DEL_PAREN_OPEN) x = node(RULE_call, l, x, display(RULE_arglist));
                else if (accept(MP_TOKEN_DEL_PERIOD)) x = node(RULE_attr, l, x, item(name));
                else if (!accept(MP_TOKEN_DEL_BRACKET_OPEN)) return x;
                else { x = node(RULE_subscript, l, x, list(subscript)); expect(MP_TOKEN_DEL_BRACKET_CLOSE); }
        }
        long comp_for()
        {
            long l = line(), x;
            // Each for or if clause keeps the next clause as its last child, ending in 0.
            // Iterables and conditions are parsed without conditional expressions or lambda.
            if (accept(MP_TOKEN_KW_IF)) return node(RULE_comp_if, l, logic(MP_TOKEN_KW_OR), comp_for());
            if (!accept(MP_TOKEN_KW_FOR)) return 0;
            x = list(target); expect(MP_TOKEN_KW_IN); return node(RULE_comp_for, l, x, logic(MP_TOKEN_KW_OR), comp_for());
        }
        /// From an opening bracket to its closing one (the next token kind).
        long display(int rule)
        {
            long open = peek(), l, n, x; consume(); l = line();
            // (yield ...) is a parenthesized yield expression.
            if (rule == RULE_tuple && peek() == MP_TOKEN_KW_YIELD) x = yield_expression();
            else if ((n = items(rule == RULE_dict ? dict_item : rule == RULE_arglist ? argument : expression)) == 1 && !comma && peek() == MP_TOKEN_KW_FOR)
            { x = node(rule == RULE_list ? RULE_list_comp : rule == RULE_dict ? RULE_dict_comp : RULE_generator, l, pop(), comp_for()); if (rule == RULE_arglist) x = node(rule, l, x); }
            else x = n == 1 && !comma && rule == RULE_tuple ? pop() : make(rule, n, l);
            // expect(open + 1) needs each closing token kind to come directly after its opening
            // one.
            expect(open + 1); return x;
        }
        long atom()
        {
            long t = peek(), x = 0, n = lex->tok_len;
            byte* b = lex->tok_buf;
            // Brackets open a tuple, list or dict display by token offset, which assumes the
            // open/close pairs are laid out in that order.
            if (t is MP_TOKEN_DEL_PAREN_OPEN or MP_TOKEN_DEL_BRACKET_OPEN or MP_TOKEN_DEL_BRACE_OPEN) return display(RULE_tuple + (int)(t - MP_TOKEN_DEL_PAREN_OPEN) / 2);
            if (t == MP_TOKEN_NAME) x = leaf(MP_PARSE_NODE_ID);
            else if (t == MP_TOKEN_INTEGER) x = (long)mp_parse_num_integer(data, b, n, 0, lex);
            else if (t == MP_TOKEN_FLOAT_OR_IMAG) mp_parse_num_decimal(data, b, n, 1, 0, lex);
            else if (t is >= MP_TOKEN_ELLIPSIS and <= MP_TOKEN_KW_TRUE) x = mp_parse_node_new_leaf(MP_PARSE_NODE_TOKEN, t);
            else if (t != MP_TOKEN_STRING && t != MP_TOKEN_BYTES) error();
            else if (n <= MP_PARSE_QSTR_MAX_LEN) x = leaf(t == MP_TOKEN_STRING ? MP_PARSE_NODE_STRING : MP_PARSE_NODE_BYTES);
            else x = node(RULE_const_object, line(), (long)(t == MP_TOKEN_STRING ? mp_obj_new_str(data, b, n) : mp_obj_new_bytes(data, b, n)));
            consume(); return x;
        }
        // yield from x becomes yield_from [x]; plain yield takes an optional expression list or 0.
        long yield_expression() { long l = line(); consume(); return accept(MP_TOKEN_KW_FROM) ? node(RULE_yield_from, l, test()) : node(RULE_yield_expr, l, list_if()); }
        long list_if() => parse_starts_expression() ? list(expression) : 0;
        long yield_or_list() => peek() == MP_TOKEN_KW_YIELD ? yield_expression() : list(expression);
        long suite()
        {
            // A suite is either simple statements on the same line or NEWLINE INDENT statements
            // DEDENT. Its children are everything pushed since s0, and a missing indent raises
            // IndentationError.
            expect(MP_TOKEN_DEL_COLON);
            long l = line(), s0 = p->stack_len;
            if (!accept(MP_TOKEN_NEWLINE)) simple_statements();
            else if (!accept(MP_TOKEN_INDENT)) error(true);
            else while (!accept(MP_TOKEN_DEDENT)) statement();
            return make(RULE_suite, p->stack_len - s0, l);
        }
        long else_suite() => accept(MP_TOKEN_KW_ELSE) ? suite() : 0;
        // A trailing ';' before the line end is allowed.
        void simple_statements() { do push(small_statement()); while (accept(MP_TOKEN_DEL_SEMICOLON) && peek() != MP_TOKEN_NEWLINE); expect(MP_TOKEN_NEWLINE); }
        /// One statement without its line end; compound ones only if compound is set.
        long small_statement(bool compound = false)
        {
            long l = line(), t = peek(), s0 = p->stack_len, x, dots = 0;
            int rule = parse_statement_rule(t);
            if (rule != 0) consume();
            // The keyword is consumed whenever it has a rule. Compound rules (RULE_if_stmt and
            // above) are parsed only when compound is set; otherwise the rest is parsed as an
            // expression. A keyword rule with no case below becomes a node with no children.
            switch (compound || rule < RULE_if_stmt ? rule : 0)
            {
                // del takes targets, global and nonlocal take names, and import takes dotted names
                // with an optional as; an empty list is a syntax error.
                case RULE_del_stmt or RULE_global_stmt or RULE_nonlocal_stmt or RULE_import_name: if (items(rule == RULE_del_stmt ? target : rule == RULE_import_name ? dotted_import : name) == 0) error(); break;
                case RULE_return_stmt: push(list_if()); break;
                case RULE_raise_stmt or RULE_assert_stmt:
                    push(x = test_if(rule == RULE_assert_stmt || parse_starts_expression()));
                    // Both get two children: raise is [exception or 0, cause or 0], with a cause
                    // only after an exception; assert is [test, message or 0].
                    push(test_if(x != 0 && accept(rule == RULE_raise_stmt ? MP_TOKEN_KW_FROM : MP_TOKEN_DEL_COMMA))); break;
                case RULE_import_from:
                    // Leading dots count levels, with a '...' token counting 3, e.g. from ..a
                    // import b gives small(2).
                    for (; (t = peek()) is MP_TOKEN_DEL_PERIOD or MP_TOKEN_ELLIPSIS; consume()) dots += t == MP_TOKEN_ELLIPSIS ? 3 : 1;
                    push(small(dots)); push(peek() == MP_TOKEN_NAME ? dotted_name() : 0); expect(MP_TOKEN_KW_IMPORT);
                    // Children are the level, the module name or 0, then a '*' token leaf or one
                    // import_as per name; e.g. from . import x, y gives [small(1), 0, import_as x,
                    // import_as y].
                    if (accept(MP_TOKEN_OP_STAR)) { push(mp_parse_node_new_leaf(MP_PARSE_NODE_TOKEN, MP_TOKEN_OP_STAR)); break; }
                    bool paren = accept(MP_TOKEN_DEL_PAREN_OPEN);
                    if (items(import) == 0 || paren && !accept(MP_TOKEN_DEL_PAREN_CLOSE)) error(); break;
                case RULE_if_stmt:
                    // Children alternate condition and suite for the if and each elif, with an
                    // else suite last, so an odd count means an else is present.
                    do { push(test()); push(suite()); } while (accept(MP_TOKEN_KW_ELIF));
                    if (accept(MP_TOKEN_KW_ELSE)) push(suite()); break;
                // for gives [target, iterable, body, else or 0].
                case RULE_for_stmt: push(list(target)); expect(MP_TOKEN_KW_IN); push(list(expression)); push(suite()); push(else_suite()); break;
                case RULE_while_stmt: push(test()); push(suite()); push(else_suite()); break;
                case RULE_try_stmt:
                    // The else and finally slots are filled with 0 now and patched after the
                    // except clauses, which are pushed after them as they are parsed.
                    push(suite()); push(0); push(0);
                    for (long cl = line(), type; accept(MP_TOKEN_KW_EXCEPT); cl = line())
                        push(node(RULE_except_clause, cl, type = test_if(peek() != MP_TOKEN_DEL_COLON), type != 0 && accept(MP_TOKEN_KW_AS) ? item(name) : 0, suite()));
                    long e = else_suite(), f = accept(MP_TOKEN_KW_FINALLY) ? suite() : 0;
                    // A try with neither except nor finally is an error; an else alone does not
                    // count.
                    if (p->stack_len == s0 + 3 && f == 0) error();
                    p->stack[s0 + 1] = e; p->stack[s0 + 2] = f; break;
                // with pushes each with_item, then the body.
                case RULE_with_stmt: items(with_item); push(suite()); break;
                case RULE_funcdef:
                    // funcdef is [name, params, 0, body].
                    push(item(name)); expect(MP_TOKEN_DEL_PAREN_OPEN); push(make(RULE_params, items(parameter), l));
                    expect(MP_TOKEN_DEL_PAREN_CLOSE); push(0); push(suite()); break;
                // classdef is [name, arglist or 0, body].
                case RULE_classdef: push(item(name)); push(peek() == MP_TOKEN_DEL_PAREN_OPEN ? display(RULE_arglist) : 0); push(suite()); break;
                case 0:
                    x = yield_or_list(); t = peek();
                    // x op= y gives augassign [x, in-place op, y], mapping the tokens from
                    // PIPE_EQUAL onward by offset onto MP_BINARY_OP_INPLACE_OR and up.
                    if (t is >= MP_TOKEN_DEL_PIPE_EQUAL and <= MP_TOKEN_DEL_DBL_STAR_EQUAL) { consume(); return node(RULE_augassign, l, x, small(t - MP_TOKEN_DEL_PIPE_EQUAL + MP_BINARY_OP_INPLACE_OR), yield_or_list()); }
                    for (push(x); accept(MP_TOKEN_DEL_EQUAL);) push(yield_or_list());
                    // a = b = c pushes every part and gives assign [a, b, c]; without '=', the
                    // single expression becomes an expr_stmt.
                    rule = p->stack_len - s0 == 1 ? RULE_expr_stmt : RULE_assign; break;
            }
            return make(rule, p->stack_len - s0, l);
        }
        // A compound statement becomes one node, while a simple line can push several.
        void statement() { if (parse_statement_rule(peek()) < RULE_if_stmt) simple_statements(); else push(small_statement(true)); }
        long start = line();
        int rule = input_kind == MP_PARSE_SINGLE_INPUT ? RULE_single_input : input_kind == MP_PARSE_EVAL_INPUT ? RULE_eval_input : RULE_file_input;
        // Eval input is one expression list, with a leading INDENT and any trailing NEWLINE or
        // DEDENT tokens skipped.
        if (rule == RULE_eval_input) { accept(MP_TOKEN_INDENT); push(list(expression)); while (accept(MP_TOKEN_NEWLINE) || accept(MP_TOKEN_DEDENT)) { } }
        else while (peek() != MP_TOKEN_END && (rule == RULE_file_input || p->stack_len == 0)) if (!accept(MP_TOKEN_NEWLINE)) statement();
        if (peek() != MP_TOKEN_END) error();
        // The root node takes every top-level statement, and the chunk list is handed back with
        // it, since the nodes live there.
        var result = new Struct2_i64__mp_parse_chunk_tp { Integer0 = make(rule, p->stack_len, start), StructPointer1 = p->chunk };
        // Only the stack and parser_t are freed here, along with the lexer; the nodes stay in the
        // chunks.
        data->mp_state_ctx.parser_state = null; m_free(data, (byte*)p->stack); m_free(data, (byte*)p); mp_lexer_free(data, lex);
        return result;
    }
    public static void mp_parse_tree_clear(GlobalData* data, mp_parse_tree_t* tree)
    {
        // Frees every chunk in the list, reading next before each chunk is released.
        for (mp_parse_chunk_t* chunk = tree->chunk, next; chunk != null; chunk = next) { next = chunk->next; m_free(data, (byte*)chunk); }
        *tree = default;
    }
}
