/*
 * Implements tuple, list and namedtuple on one type layout. The list type is a copy of the tuple
 * type, so print, make_new, the operators, subscripting and iteration are shared and branch on
 * is_list. Insertions and removals go through list_replace, which grows the item array, shifts the
 * tail and clears freed slots. Results are usually built in a temporary list, and seq_result turns
 * that list into a tuple when the operand was not a list. The remaining helpers index, count,
 * compare and slice plain arrays of object pointers.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    /// <summary>
    /// Copies the bytes as given; no terminator is added, so any \0 separators must be in the
    /// literal.
    /// </summary>
    static void store_static_str(byte* field, ReadOnlySpan<byte> text) => text.CopyTo(new Span<byte>(field, text.Length));
    static void init_sequences(GlobalData* data)
    {
        store_static_str(&data->sequence._str, "small int overflow\0object not in sequence"u8);
        store_static_str(&data->objattrtuple._str, "(\0, \0%q=\0)"u8); store_static_str(&data->binary._str, "bad typecode"u8);
        var t = &data->objtuple; var l = &data->objlist; t->mp_const_empty_tuple_obj.type = &t->mp_type_tuple;
        var y = mp_init_type(data, &t->mp_type_tuple, MP_QSTR_tuple);
        y->print = &mp_obj_tuple_print; y->make_new = &tuple_make_new; y->unary_op = &mp_obj_tuple_unary_op; y->binary_op = &mp_obj_tuple_binary_op; y->subscr = &mp_obj_tuple_subscr; y->getiter = &mp_obj_tuple_getiter;
        // list starts as a full copy of the tuple type and only its name changes, so each slot set
        // above serves both types.
        l->mp_type_list = *y; l->mp_type_list.name = (ushort)MP_QSTR_list;
        // Registers the eleven list methods in name order. sort takes keyword arguments and is
        // cast to the common pointer type for the table.
        init_locals(data, &l->mp_type_list, &l->list_locals_dict, l->list_locals_table, l->list_methods, "count index append clear copy extend insert pop remove reverse sort",
            [0x22, 0x42, 0x22, 0x11, 0x11, 0x22, 0x33, 0x21, 0x22, 0x11, 0x111], [&seq_count, &seq_index, &list_append, &list_clear, &list_copy, &list_extend, &list_insert, &list_pop,
            &list_remove, &list_reverse, (delegate*<GlobalData*, long, byte**, byte*>)(delegate*<GlobalData*, long, byte**, mp_map_t*, byte*>)&mp_obj_list_sort]);
        // tuple shares the first two entries of list's table, count and index.
        y->locals_dict = mp_init_fixed_dict(data, &t->tuple_locals_dict, (_mp_rom_map_elem_t*)l->list_locals_table, 2);
    }
    static bool is_list(GlobalData* data, byte* o) => mp_obj_is_type(o, &data->objlist.mp_type_list);
    static byte** seq_items(GlobalData* data, byte* o, long* len) { byte** items; mp_obj_get_array(data, o, len, &items); return items; }
    static byte* seq_count(GlobalData* data, long n, byte** a) { long len; return mp_seq_count_obj(data, seq_items(data, a[0], &len), len, a[1]); }
    static byte* seq_index(GlobalData* data, long n, byte** a) { long len; return mp_seq_index_obj(data, seq_items(data, a[0], &len), len, n, a); }
    static byte* list_append(GlobalData* data, long n, byte** a) => mp_obj_list_append(data, a[0], a[1]);
    static byte* list_clear(GlobalData* data, long n, byte** a) => mp_obj_list_clear(data, a[0]);
    static byte* list_remove(GlobalData* data, long n, byte** a) => mp_obj_list_remove(data, a[0], a[1]);
    /// <summary>
    /// A shallow copy: the new list holds the same item pointers.
    /// </summary>
    static byte* list_copy(GlobalData* data, long n, byte** a) { var l = (mp_obj_list_t*)a[0]; return mp_obj_new_list(data, l->len, l->items); }
    /// <summary>
    /// Reverses in place by treating the pointer slots as 8-byte values.
    /// </summary>
    static byte* list_reverse(GlobalData* data, long n, byte** a) { var l = (mp_obj_list_t*)a[0]; new Span<long>(l->items, (int)l->len).Reverse(); return mp_const_none(data); }
    /// <summary>
    /// When a tuple is wanted, the list's items are copied into a new tuple and the list itself is
    /// left as is.
    /// </summary>
    static byte* seq_result(GlobalData* data, byte* list, bool as_list) => as_list ? list : mp_obj_new_tuple(data, ((mp_obj_list_t*)list)->len, ((mp_obj_list_t*)list)->items);
    static byte* tuple_make_new(GlobalData* data, _mp_obj_type_t* type, long na, byte** args, mp_map_t* kw)
    {
        mp_arg_check_num(data, na, kw, 0, 1, 0);
        // tuple() and list() both extend a fresh list, from the empty tuple when no argument is
        // given, and convert at the end if the type isn't list.
        var a = stackalloc byte*[] { mp_obj_new_list(data, 0, null), na > 0 ? args[0] : mp_const_empty_tuple(data) };
        list_extend(data, 2, a); return seq_result(data, a[0], type == &data->objlist.mp_type_list);
    }
    public static void mp_obj_attrtuple_print_helper(GlobalData* data, mp_print_t* pr, long* fields, mp_obj_tuple_t* o)
    {
        var s = &data->objattrtuple; mp_print_str(data, pr, &s->_str);
        // Output has the form (a=1, b=2), each field name taken from fields and each value shown
        // in repr.
        for (long i = 0; i < o->len; i++) { if (i > 0) mp_print_str(data, pr, &s->_str_1); mp_printf(data, pr, &s->_str_2, fields[i]); mp_obj_print_helper(data, pr, (&o->items)[i], PRINT_REPR); }
        mp_print_str(data, pr, &s->_str_3);
    }
    /// <summary>
    /// Appending replaces nothing at the end with one item.
    /// </summary>
    public static byte* mp_obj_list_append(GlobalData* data, byte* self, byte* arg) { var l = (mp_obj_list_t*)self; list_replace(data, l, l->len, 0, &arg, 1); return mp_const_none(data); }
    public static byte* mp_obj_list_sort(GlobalData* data, long na, byte** a, mp_map_t* kw)
    {
        // p holds one (key, value) pair per item for an insertion sort. A null kw is replaced by
        // an empty map so the key and reverse lookups simply find nothing.
        var l = (mp_obj_list_t*)a[0]; long n = l->len; var p = m_new<mp_map_elem_t>(data, n + 1); mp_map_t none = default;
        if (kw == null) kw = &none;
        byte* key = map_value(data, kw, MP_QSTR_key), rev = map_value(data, kw, MP_QSTR_reverse);
        // reverse=True flips the comparison to MORE rather than reversing the result.
        int op = rev != null && mp_obj_is_true(data, rev) != 0 ? MP_BINARY_OP_MORE : MP_BINARY_OP_LESS;
        for (long i = 0, j; i < n; i++)
        {
            // Each key is computed once, either by calling key on the item or, when is_none holds
            // for key, as the item itself.
            var x = l->items[i]; var e = new mp_map_elem_t { key = is_none(data, key) ? x : mp_call_function_1(data, key, x), value = x };
            // An element moves left only past keys that its own key compares strictly before, so
            // equal keys keep their input order.
            for (j = i; j > 0 && mp_obj_is_true(data, mp_binary_op(data, op, e.key, p[j - 1].key)) != 0; j--) p[j] = p[j - 1];
            p[j] = e;
        }
        // The list is written only after every key and comparison has run, so an exception from
        // key or from a comparison leaves it untouched.
        for (long i = 0; i < n; i++) l->items[i] = p[i].value;
        m_free(data, (byte*)p); return mp_const_none(data);
    }
    public static byte* mp_obj_list_clear(GlobalData* data, byte* self) { var l = (mp_obj_list_t*)self; list_replace(data, l, 0, l->len, null, 0); return mp_const_none(data); }
    public static byte* mp_obj_list_remove(GlobalData* data, byte* self, byte* value)
    {
        // index finds the first equal item or raises ValueError. Its result replaces a[1] so that
        // list_pop removes that position.
        var a = stackalloc byte*[] { self, value }; a[1] = seq_index(data, 2, a); list_pop(data, 2, a); return mp_const_none(data);
    }
    /// Replaces count items from start by n items.
    static void list_replace(GlobalData* data, mp_obj_list_t* l, long start, long count, byte** items, long n)
    {
        // With 5 items, replacing 2 from start 1 by 1 item gives length 4: items 3 and 4 move to 2
        // and 3, and the old slot 4 is cleared.
        var len = l->len + n - count;
        // Capacity at least doubles, so repeated appends reallocate only now and then.
        if (len > l->alloc) l->items = (byte**)m_realloc(data, (byte*)l->items, 8 * (l->alloc = Math.Max(l->alloc * 2, len)));
        // Moves the tail that follows the replaced range to just after the new items; the third
        // argument is the room left in the array.
        Buffer.MemoryCopy(l->items + start + count, l->items + start + n, (l->alloc - start - n) * 8, (l->len - start - count) * 8);
        Buffer.MemoryCopy(items, l->items + start, n * 8, n * 8);
        // When the list shrinks, the vacated slots past the new end are zeroed so they hold no
        // stale pointers.
        if (count > n) new Span<long>(l->items + len, (int)(count - n)).Clear();
        l->len = len;
    }
    /// <summary>
    /// Capacity is at least 4 and the storage is zeroed, so a list made with n items but no source
    /// holds null entries.
    /// </summary>
    public static void mp_obj_list_init(GlobalData* data, mp_obj_list_t* o, long n) =>
        *o = new() { type = &data->objlist.mp_type_list, alloc = Math.Max(n, 4), len = n, items = (byte**)m_malloc0(data, 8 * Math.Max(n, 4), 0) };
    public static byte* mp_obj_new_list(GlobalData* data, long n, byte** items)
    {
        var o = m_new_obj<mp_obj_list_t>(data); mp_obj_list_init(data, o, n);
        if (items != null) Buffer.MemoryCopy(items, o->items, n * 8, n * 8);
        return (byte*)o;
    }
    /// <summary>
    /// len and items point at the list's own storage, which stays valid until the next
    /// reallocation.
    /// </summary>
    public static void mp_obj_list_get(GlobalData* data, byte* self, long* len, byte*** items) { var l = (mp_obj_list_t*)self; *len = l->len; *items = l->items; }
    /// <summary>
    /// Only the count changes; nothing is grown, so len has to stay within alloc.
    /// </summary>
    public static void mp_obj_list_set_len(GlobalData* data, byte* self, long len) => ((mp_obj_list_t*)self)->len = len;
    public static void mp_obj_list_store(GlobalData* data, byte* self, byte* ix, byte* value) { var l = (mp_obj_list_t*)self; l->items[mp_get_index(data, l->type, l->len, ix, 0)] = value; }
    static byte* list_extend(GlobalData* data, long n, byte** a)
    {
        byte* x; long len; var l = (mp_obj_list_t*)a[0];
        // Any source with tuple's subscr, such as a tuple, list or namedtuple, is copied in one
        // block. Anything else is iterated and appended item by item.
        if (mp_obj_get_type(data, a[1])->subscr == data->objtuple.mp_type_tuple.subscr) list_replace(data, l, l->len, 0, seq_items(data, a[1], &len), len);
        else for (var it = mp_getiter(data, a[1], null); (x = mp_iternext(data, it)) != MP_OBJ_STOP_ITERATION;) mp_obj_list_append(data, a[0], x);
        return mp_const_none(data);
    }
    /// <summary>
    /// Inserts before the position that mp_get_index gives in the mode with last argument 1, the
    /// same mode index uses for its start and end.
    /// </summary>
    static byte* list_insert(GlobalData* data, long n, byte** a) { var l = (mp_obj_list_t*)a[0]; list_replace(data, l, mp_get_index(data, l->type, l->len, a[1], 1), 0, a + 2, 1); return mp_const_none(data); }
    static byte* list_pop(GlobalData* data, long n, byte** a)
    {
        // With no index, -1 is used, so pop() takes the last item. The item is read before it is
        // removed.
        var l = (mp_obj_list_t*)a[0]; var i = mp_get_index(data, l->type, l->len, n > 1 ? a[1] : MP_OBJ_NEW_SMALL_INT(-1), 0); var v = l->items[i];
        list_replace(data, l, i, 1, null, 0); return v;
    }
    /// <summary>
    /// Returns the field's position, or -1.
    /// </summary>
    public static long mp_obj_namedtuple_find_field(GlobalData* data, _mp_obj_namedtuple_type_t* type, long name) => new ReadOnlySpan<long>(&type->fields, (int)type->n_fields).IndexOf(name);
    public static void namedtuple_print(GlobalData* data, mp_print_t* pr, byte* o, int kind)
    {
        var t = (_mp_obj_namedtuple_type_t*)((mp_obj_base_t*)o)->type;
        mp_printf(data, pr, cstr("%q"u8), t->@base.name); mp_obj_attrtuple_print_helper(data, pr, &t->fields, (mp_obj_tuple_t*)o);
    }
    public static void namedtuple_attr(GlobalData* data, byte* self, long attr, byte** dest)
    {
        var i = mp_obj_namedtuple_find_field(data, (_mp_obj_namedtuple_type_t*)((mp_obj_base_t*)self)->type, attr);
        // Only loads of field names are answered; anything else leaves dest[0] null.
        if (dest[0] == null && i >= 0) dest[0] = (&((mp_obj_tuple_t*)self)->items)[i];
    }
    public static byte* namedtuple_make_new(GlobalData* data, _mp_obj_type_t* t, long na, byte** args, mp_map_t* kw)
    {
        // Exactly n_fields positional arguments are required, and the tuple is then retyped to the
        // namedtuple type.
        var n = ((_mp_obj_namedtuple_type_t*)t)->n_fields; mp_arg_check_num(data, na, kw, n, n, 0);
        var o = (mp_obj_tuple_t*)mp_obj_new_tuple(data, na, args); o->type = t; return (byte*)o;
    }
    /// The caller names the type.
    public static _mp_obj_namedtuple_type_t* mp_obj_new_namedtuple_base(GlobalData* data, long n_fields, byte** fields)
    {
        // The field qstrs follow the type in one zeroed block, 8 bytes each, starting at
        // &o->fields.
        var o = (_mp_obj_namedtuple_type_t*)m_malloc0(data, sizeof(_mp_obj_namedtuple_type_t) + 8 * n_fields, 0);
        // Starts as a copy of tuple and keeps its name, subscripting and operators; only print,
        // make_new and attr are replaced.
        var b = &o->@base; *b = data->objtuple.mp_type_tuple; b->parent = &data->objtuple.mp_type_tuple;
        b->print = &namedtuple_print; b->make_new = &namedtuple_make_new; b->attr = &namedtuple_attr; o->n_fields = n_fields;
        for (long i = 0; i < n_fields; i++) (&o->fields)[i] = mp_obj_str_get_qstr(data, fields[i]);
        return o;
    }
    public static void mp_obj_tuple_print(GlobalData* data, mp_print_t* pr, byte* o, int kind)
    {
        // Lists and JSON output use brackets. Items print as repr unless JSON is asked for.
        long n; var a = seq_items(data, o, &n); bool b = is_list(data, o) || kind == PRINT_JSON;
        if (kind != PRINT_JSON) kind = PRINT_REPR;
        mp_print_str(data, pr, cstr(b ? "["u8 : "("u8));
        for (long i = 0; i < n; i++) { if (i > 0) mp_print_str(data, pr, cstr(", "u8)); mp_obj_print_helper(data, pr, a[i], kind); }
        // A one-item tuple keeps its trailing comma: (1,).
        mp_print_str(data, pr, cstr(b ? "]"u8 : n == 1 ? ",)"u8 : ")"u8));
    }
    public static byte* mp_obj_tuple_unary_op(GlobalData* data, int op, byte* self)
    {
        // The hash starts from the length.
        long n; var a = seq_items(data, self, &n); var h = (ulong)n;
        if (op != MP_UNARY_OP_HASH) return op == MP_UNARY_OP_LEN ? MP_OBJ_NEW_SMALL_INT(n) : null;
        if (is_list(data, self)) raise_for_type(data, "unhashable type: '%s'"u8, self);
        // Folds in each item's hash with a multiply and an xor, so the order of items matters. The
        // result is shifted right by 2 before boxing.
        for (long i = 0; i < n; i++) h = h * 1000003 ^ map_hash(data, a[i]);
        return MP_OBJ_NEW_SMALL_INT((long)(h >> 2));
    }
    public static byte* mp_obj_tuple_binary_op(GlobalData* data, int op, byte* lhs, byte* rhs)
    {
        long n1, n2, times = 0; var a1 = seq_items(data, lhs, &n1); bool list = is_list(data, lhs);
        // in is answered by comparing the count against small int 0.
        if (op == MP_BINARY_OP_CONTAINS) return mp_obj_new_bool(data, mp_seq_count_obj(data, a1, n1, rhs) != MP_OBJ_NEW_SMALL_INT(0));
        // Only list += works in place on lhs. Every other result, list *= included, is a new list.
        var a = stackalloc byte*[] { list && op == MP_BINARY_OP_INPLACE_ADD ? lhs : mp_obj_new_list(data, 0, null), lhs };
        bool mul = (op == MP_BINARY_OP_MULTIPLY || op == MP_BINARY_OP_INPLACE_MULTIPLY) && mp_obj_get_int_maybe(data, rhs, &times) != 0;
        // Concatenation needs the same kind on both sides and tuple's subscr, so tuple + list
        // returns null. list += skips this check and takes any iterable through list_extend.
        if (!mul && a[0] != lhs && (list != is_list(data, rhs) || mp_obj_get_type(data, rhs)->subscr != data->objtuple.mp_type_tuple.subscr)) return null;
        // Any other op gives a comparison result for ops up to NOT_EQUAL, and null beyond that.
        if (!mul && op != MP_BINARY_OP_ADD && op != MP_BINARY_OP_INPLACE_ADD) return op <= MP_BINARY_OP_NOT_EQUAL ? mp_obj_new_bool(data, mp_seq_cmp_objs(data, op, a1, n1, seq_items(data, rhs, &n2), n2) != 0) : null;
        // In place, the loop starts at 1 because lhs already holds its items. (1, 2) * 3 extends
        // the new list with lhs three times, [1] + [2] extends with lhs and then rhs, and a count
        // of 0 or less gives an empty result.
        for (long i = a[0] == lhs ? 1 : 0; i < (mul ? times : 2); i++) { a[1] = mul || i == 0 ? lhs : rhs; list_extend(data, 2, a); }
        return seq_result(data, a[0], list);
    }
    public static byte* mp_obj_new_tuple(GlobalData* data, long n, byte** items)
    {
        // Every empty tuple is the shared constant, so nothing is allocated.
        if (n == 0) return mp_const_empty_tuple(data);
        // Items sit inline after a 16-byte header, 8 bytes each, zeroed.
        var o = (mp_obj_tuple_t*)m_malloc0(data, 16 + 8 * n, 0); o->type = &data->objtuple.mp_type_tuple; o->len = n;
        if (items != null) Buffer.MemoryCopy(items, &o->items, n * 8, n * 8);
        return (byte*)o;
    }
    /// Store and delete: lists only, slices of step 1.
    public static byte* mp_obj_tuple_subscr(GlobalData* data, byte* self, byte* ix, byte* value)
    {
        // value is MP_OBJ_SENTINEL for a load and null for a delete; anything else is a store.
        long n; var a = seq_items(data, self, &n); var l = (mp_obj_list_t*)self; mp_bound_slice_t s; bool list = is_list(data, self);
        // Tuples are read-only.
        if (value != MP_OBJ_SENTINEL && !list) return null;
        if (!mp_obj_is_type(ix, &data->objslice.mp_type_slice))
        {
            var i = mp_get_index(data, l->type, n, ix, 0);
            if (value == MP_OBJ_SENTINEL) return a[i];
            // A delete removes the slot; a store overwrites it.
            if (value == null) list_replace(data, l, i, 1, null, 0); else a[i] = value;
            return mp_const_none(data);
        }
        bool step1 = mp_obj_slice_indices(data, ix, n, &s);
        if (value == MP_OBJ_SENTINEL) return seq_result(data, mp_seq_extract_slice(data, n, a, &s), list);
        // Stores and deletes with a step other than 1 return null.
        if (!step1) return null;
        // Assigning a list to a slice of itself copies the list first, so l[1:] = l reads the
        // original items. n now holds the source length.
        var src = value == null ? null : seq_items(data, value == self ? list_copy(data, 1, &value) : value, &n);
        // A stop before the start counts as 0 items, so the source is inserted at start. With l =
        // [0, 1, 2, 3], l[1:3] = [9] gives [0, 9, 3].
        list_replace(data, l, s.start, Math.Max(s.stop - s.start, 0), src, value == null ? 0 : n);
        return mp_const_none(data);
    }
    public static byte* mp_obj_tuple_getiter(GlobalData* data, byte* o, mp_obj_iter_buf_t* ib) => mp_obj_new_generic_iterator(data, o, ib);
    public static void mp_obj_tuple_get(GlobalData* data, byte* self, long* len, byte*** items) { var t = (mp_obj_tuple_t*)self; *len = t->len; *items = &t->items; }
    public static void mp_obj_tuple_del(GlobalData* data, byte* self) => m_free(data, self);
    public static long mp_seq_multiply_len(GlobalData* data, long item_sz, long len)
    {
        // Raises OverflowError when item_sz * len would pass long.MaxValue; a len of 0 always
        // passes.
        if (len != 0 && item_sz > long.MaxValue / len) mp_raise_msg(data, &data->objexcept.mp_type_OverflowError, translate(data, &data->sequence._str));
        return item_sz * len;
    }
    /// <summary>
    /// dest must hold times * item_sz * len bytes; the block is copied times times, end to end.
    /// </summary>
    public static void mp_seq_multiply(GlobalData* data, byte* items, long item_sz, long len, long times, byte* dest) { for (long i = 0, n = item_sz * len; i < times; i++) Buffer.MemoryCopy(items, dest + i * n, n, n); }
    public static byte* mp_seq_extract_slice(GlobalData* data, long len, byte** seq, mp_bound_slice_t* indexes)
    {
        var l = mp_obj_new_list(data, 0, null); var s = *indexes;
        // Walks from start towards stop by step, so length 5 with [::-1] yields indices 4, 3, 2,
        // 1, 0.
        for (long i = s.start; s.step > 0 ? i < s.stop : i > s.stop; i += s.step) mp_obj_list_append(data, l, seq[i]);
        return l;
    }
    /// Bit op (LESS .. NOT_EQUAL) of the mask for order < 0, == 0, > 0.
    static byte cmp_result(long op, long order) => (byte)("\x29\x1c\x32"[Math.Sign(order) + 1] >> (int)op & 1);
    /// <summary>
    /// Bytes compare lexicographically with a shorter prefix first, so b'ab' &lt; b'abc'.
    /// </summary>
    public static byte mp_seq_cmp_bytes(GlobalData* data, long op, byte* data1, long len1, byte* data2, long len2) =>
        cmp_result(op, new ReadOnlySpan<byte>(data1, (int)len1).SequenceCompareTo(new ReadOnlySpan<byte>(data2, (int)len2)));
    public static byte mp_seq_cmp_objs(GlobalData* data, long op, byte** items1, long len1, byte** items2, long len2)
    {
        bool eq = op == MP_BINARY_OP_EQUAL || op == MP_BINARY_OP_NOT_EQUAL;
        // For == and !=, a length mismatch skips the loop. At the first unequal pair, == and !=
        // answer as if the left side were greater, and an ordering op is applied to that pair, so
        // (1, 3) < (1, 2, 5) is false because 3 < 2 is false.
        for (long i = 0; i < len1 && i < len2 && !(eq && len1 != len2); i++)
            if (mp_obj_equal(data, items1[i], items2[i]) == 0) return eq ? cmp_result(op, 1) : mp_obj_is_true(data, mp_binary_op(data, (int)op, items1[i], items2[i]));
        // When every shared item is equal, the lengths decide: (1, 2) < (1, 2, 3).
        return cmp_result(op, len1.CompareTo(len2));
    }
    public static byte* mp_seq_index_obj(GlobalData* data, byte** items, long len, long na, byte** args)
    {
        var t = mp_obj_get_type(data, args[0]);
        // start and end come from the optional third and fourth arguments, normalised against len
        // through the sequence's type.
        for (long i = na > 2 ? mp_get_index(data, t, len, args[2], 1) : 0, e = na > 3 ? mp_get_index(data, t, len, args[3], 1) : len; i < e; i++)
            if (mp_obj_equal(data, items[i], args[1]) != 0) return MP_OBJ_NEW_SMALL_INT(i);
        // Raises ValueError when no item in the range is equal.
        mp_raise_ValueError(data, translate(data, &data->sequence._str_1)); return null;
    }
    /// <summary>
    /// Adds up what mp_obj_equal returns for each item and returns the total as a small int.
    /// </summary>
    public static byte* mp_seq_count_obj(GlobalData* data, byte** items, long len, byte* value) { long c = 0; for (long i = 0; i < len; i++) c += mp_obj_equal(data, items[i], value); return MP_OBJ_NEW_SMALL_INT(c); }
}
