using System;
namespace CircuitPythonNative;
/// The (polymorphic) iterator of a tuple or list.
public unsafe struct mp_obj_seq_it_t { public _mp_obj_type_t* type; public delegate*<GlobalData*, byte*, byte*> iternext; public byte* seq; public long cur; }
public static unsafe partial class Globals
{
    static void store_static_str(byte* field, ReadOnlySpan<byte> text) => text.CopyTo(new Span<byte>(field, text.Length));
    /// Tuple's locals are the first two methods of list.
    static readonly int[] list_method_arities = { 0x22, 0x42, 0x22, 0x11, 0x11, 0x22, 0x33, 0x21, 0x22, 0x11, 0x111 };
    static readonly delegate*<GlobalData*, long, byte**, byte*>[] list_method_funs =
        { &seq_count, &seq_index, &list_append, &list_clear, &list_copy, &list_extend, &list_insert, &list_pop, &list_remove, &list_reverse, (delegate*<GlobalData*, long, byte**, byte*>)(delegate*<GlobalData*, long, byte**, mp_map_t*, byte*>)&mp_obj_list_sort };
    static void init_sequences(GlobalData* data)
    {
        store_static_str(&data->sequence._str, "small int overflow\0object not in sequence"u8);
        store_static_str(&data->objattrtuple._str, "(\0, \0%q=\0)"u8);
        var t = &data->objtuple; var l = &data->objlist;
        t->mp_const_empty_tuple_obj.type = &t->mp_type_tuple;
        for (int i = 0; i < 2; i++)
        {
            var type = mp_init_type(data, i == 0 ? &t->mp_type_tuple : &l->mp_type_list, i == 0 ? MP_QSTR_tuple : MP_QSTR_list);
            type->print = &mp_obj_tuple_print; type->make_new = &tuple_make_new; type->unary_op = &mp_obj_tuple_unary_op;
            type->binary_op = &mp_obj_tuple_binary_op; type->subscr = &mp_obj_tuple_subscr; type->getiter = &mp_obj_tuple_getiter;
        }
        init_locals(data, &l->mp_type_list, &l->list_locals_dict, l->list_locals_table, l->list_methods, "count index append clear copy extend insert pop remove reverse sort", list_method_arities, list_method_funs);
        t->mp_type_tuple.locals_dict = mp_init_fixed_dict(data, &t->tuple_locals_dict, (_mp_rom_map_elem_t*)l->list_locals_table, 2);
        var op = &data->opmethods; var f2 = &data->objfun.mp_type_fun_builtin_2;
        op->mp_op_getitem_obj.Struct0.StructPointer0 = op->mp_op_delitem_obj.Struct0.StructPointer0 = op->mp_op_contains_obj.Struct0.StructPointer0 = f2;
        op->mp_op_setitem_obj.Struct0.StructPointer0 = f2 + 1;
        op->mp_op_getitem_obj.Struct1.FunctionPointer0 = &op_getitem; op->mp_op_setitem_obj.Struct1.FunctionPointer0 = &op_setitem;
        op->mp_op_delitem_obj.Struct1.FunctionPointer0 = &op_delitem; op->mp_op_contains_obj.Struct1.FunctionPointer0 = &op_contains;
    }
    static byte* op_getitem(GlobalData* data, byte* self, byte* key) => mp_obj_subscr(data, self, key, MP_OBJ_SENTINEL);
    static byte* op_setitem(GlobalData* data, byte* self, byte* key, byte* value) { mp_obj_subscr(data, self, key, value); return mp_const_none(data); }
    static byte* op_delitem(GlobalData* data, byte* self, byte* key) => op_setitem(data, self, key, null);
    static byte* op_contains(GlobalData* data, byte* self, byte* key) => mp_binary_op(data, MP_BINARY_OP_CONTAINS, self, key);
    static bool is_list(GlobalData* data, byte* o) => mp_obj_is_type(o, &data->objlist.mp_type_list);
    static byte** seq_items(GlobalData* data, byte* o, long* len) { byte** items; mp_obj_get_array(data, o, len, &items); return items; }
    static byte* seq_count(GlobalData* data, long n, byte** a) { long len; return mp_seq_count_obj(data, seq_items(data, a[0], &len), len, a[1]); }
    static byte* seq_index(GlobalData* data, long n, byte** a) { long len; return mp_seq_index_obj(data, seq_items(data, a[0], &len), len, n, a); }
    static byte* list_append(GlobalData* data, long n, byte** a) => mp_obj_list_append(data, a[0], a[1]);
    static byte* list_clear(GlobalData* data, long n, byte** a) => mp_obj_list_clear(data, a[0]);
    static byte* list_remove(GlobalData* data, long n, byte** a) => mp_obj_list_remove(data, a[0], a[1]);
    static byte* list_copy(GlobalData* data, long n, byte** a) => mp_obj_new_list(data, ((mp_obj_list_t*)a[0])->len, ((mp_obj_list_t*)a[0])->items);
    static byte* list_reverse(GlobalData* data, long n, byte** a) { var l = (mp_obj_list_t*)a[0]; new Span<long>(l->items, (int)l->len).Reverse(); return mp_const_none(data); }
    static byte* tuple_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args)
    {
        mp_arg_check_num(data, n_args, kw_args, 0, 1, 0);
        var a = stackalloc byte*[] { mp_obj_new_list(data, 0, null), n_args > 0 ? args[0] : mp_const_empty_tuple(data) };
        list_extend(data, 2, a);
        return type == &data->objlist.mp_type_list ? a[0] : mp_obj_new_tuple(data, ((mp_obj_list_t*)a[0])->len, ((mp_obj_list_t*)a[0])->items);
    }
    public static void mp_obj_attrtuple_print_helper(GlobalData* data, mp_print_t* print, long* fields, mp_obj_tuple_t* o)
    {
        var s = &data->objattrtuple;
        mp_print_str(data, print, &s->_str);
        for (long i = 0; i < o->len; i++)
        {
            if (i > 0) mp_print_str(data, print, &s->_str_1);
            mp_printf(data, print, &s->_str_2, fields[i]);
            mp_obj_print_helper(data, print, (&o->items)[i], PRINT_REPR);
        }
        mp_print_str(data, print, &s->_str_3);
    }
    public static byte* mp_obj_list_append(GlobalData* data, byte* self_in, byte* arg) { var l = (mp_obj_list_t*)self_in; list_replace(data, l, l->len, 0, &arg, 1); return mp_const_none(data); }
    static bool sort_less(GlobalData* data, byte* a, byte* b) => mp_obj_is_true(data, mp_binary_op(data, MP_BINARY_OP_LESS, a, b)) != 0;
    public static byte* mp_obj_list_sort(GlobalData* data, long n_args, byte** pos_args, mp_map_t* kw_args)
    {
        var self = (mp_obj_list_t*)pos_args[0]; long n = self->len;
        var key = kw_args == null ? null : mp_map_lookup(data, kw_args, MP_OBJ_NEW_QSTR(MP_QSTR_key), MP_MAP_LOOKUP);
        var reverse = kw_args == null ? null : mp_map_lookup(data, kw_args, MP_OBJ_NEW_QSTR(MP_QSTR_reverse), MP_MAP_LOOKUP);
        bool backwards = reverse != null && mp_obj_is_true(data, reverse->value) != 0;
        var pairs = (mp_map_elem_t*)m_malloc(data, 16 * n + 16, 0);
        for (long i = 0, j; i < n; i++)
        {
            var item = self->items[i];
            var p = new mp_map_elem_t { key = key == null || key->value == mp_const_none(data) ? item : mp_call_function_1(data, key->value, item), value = item };
            for (j = i; j > 0 && (backwards ? sort_less(data, pairs[j - 1].key, p.key) : sort_less(data, p.key, pairs[j - 1].key)); j--) pairs[j] = pairs[j - 1];
            pairs[j] = p;
        }
        for (long i = 0; i < n; i++) self->items[i] = pairs[i].value;
        m_free(data, (byte*)pairs);
        return mp_const_none(data);
    }
    public static byte* mp_obj_list_clear(GlobalData* data, byte* self_in) { var l = (mp_obj_list_t*)self_in; list_replace(data, l, 0, l->len, null, 0); return mp_const_none(data); }
    public static byte* mp_obj_list_remove(GlobalData* data, byte* self_in, byte* value)
    {
        var a = stackalloc byte*[] { self_in, value };
        list_replace(data, (mp_obj_list_t*)self_in, MP_OBJ_SMALL_INT_VALUE(seq_index(data, 2, a)), 1, null, 0);
        return mp_const_none(data);
    }
    /// Replaces count items from start by n items.
    static void list_replace(GlobalData* data, mp_obj_list_t* l, long start, long count, byte** items, long n)
    {
        var len = l->len + n - count;
        if (len > l->alloc) l->items = (byte**)m_realloc(data, (byte*)l->items, 8 * (l->alloc = Math.Max(l->alloc * 2, len)));
        Buffer.MemoryCopy(l->items + start + count, l->items + start + n, (l->alloc - start - n) * 8, (l->len - start - count) * 8);
        Buffer.MemoryCopy(items, l->items + start, n * 8, n * 8);
        if (count > n) new Span<long>(l->items + len, (int)(count - n)).Clear();
        l->len = len;
    }
    public static void mp_obj_list_init(GlobalData* data, mp_obj_list_t* o, long n) =>
        *o = new mp_obj_list_t { type = &data->objlist.mp_type_list, alloc = Math.Max(n, 4), len = n, items = (byte**)m_malloc0(data, 8 * Math.Max(n, 4), 0) };
    public static byte* mp_obj_new_list(GlobalData* data, long n, byte** items)
    {
        var o = m_new_obj<mp_obj_list_t>(data);
        mp_obj_list_init(data, o, n);
        if (items != null) Buffer.MemoryCopy(items, o->items, n * 8, n * 8);
        return (byte*)o;
    }
    public static void mp_obj_list_get(GlobalData* data, byte* self_in, long* len, byte*** items) { *len = ((mp_obj_list_t*)self_in)->len; *items = ((mp_obj_list_t*)self_in)->items; }
    public static void mp_obj_list_set_len(GlobalData* data, byte* self_in, long len) => ((mp_obj_list_t*)self_in)->len = len;
    public static void mp_obj_list_store(GlobalData* data, byte* self_in, byte* index, byte* value) { var l = (mp_obj_list_t*)self_in; l->items[mp_get_index(data, l->type, l->len, index, 0)] = value; }
    static byte* list_extend(GlobalData* data, long n, byte** a)
    {
        byte* item; long len; var l = (mp_obj_list_t*)a[0];
        if (is_list(data, a[1]) || mp_obj_is_type(a[1], &data->objtuple.mp_type_tuple)) { var items = seq_items(data, a[1], &len); list_replace(data, l, l->len, 0, items, len); }
        else for (var it = mp_getiter(data, a[1], null); (item = mp_iternext(data, it)) != MP_OBJ_STOP_ITERATION;) mp_obj_list_append(data, a[0], item);
        return mp_const_none(data);
    }
    static byte* list_insert(GlobalData* data, long n, byte** a) { var l = (mp_obj_list_t*)a[0]; list_replace(data, l, mp_get_index(data, l->type, l->len, a[1], 1), 0, a + 2, 1); return mp_const_none(data); }
    static byte* list_pop(GlobalData* data, long n, byte** a)
    {
        var l = (mp_obj_list_t*)a[0];
        var i = mp_get_index(data, l->type, l->len, n > 1 ? a[1] : MP_OBJ_NEW_SMALL_INT(-1), 0); var value = l->items[i];
        list_replace(data, l, i, 1, null, 0);
        return value;
    }
    public static long mp_obj_namedtuple_find_field(GlobalData* data, _mp_obj_namedtuple_type_t* type, long name)
    {
        for (long i = 0; i < type->n_fields; i++) if ((&type->fields)[i] == name) return i;
        return -1;
    }
    public static void namedtuple_print(GlobalData* data, mp_print_t* print, byte* o_in, int kind)
    {
        var type = (_mp_obj_namedtuple_type_t*)((mp_obj_base_t*)o_in)->type;
        mp_printf(data, print, cstr("%q"u8), (long)type->@base.name);
        mp_obj_attrtuple_print_helper(data, print, &type->fields, (mp_obj_tuple_t*)o_in);
    }
    public static void namedtuple_attr(GlobalData* data, byte* self_in, long attr, byte** dest)
    {
        var i = mp_obj_namedtuple_find_field(data, (_mp_obj_namedtuple_type_t*)((mp_obj_base_t*)self_in)->type, attr);
        if (dest[0] == null && i >= 0) dest[0] = (&((mp_obj_tuple_t*)self_in)->items)[i];
    }
    public static byte* namedtuple_make_new(GlobalData* data, _mp_obj_type_t* type_in, long n_args, byte** args, mp_map_t* kw_args)
    {
        mp_arg_check_num(data, n_args, kw_args, ((_mp_obj_namedtuple_type_t*)type_in)->n_fields, ((_mp_obj_namedtuple_type_t*)type_in)->n_fields, 0);
        var tuple = (mp_obj_tuple_t*)mp_obj_new_tuple(data, n_args, args);
        tuple->type = type_in;
        return (byte*)tuple;
    }
    /// The caller names the type.
    public static _mp_obj_namedtuple_type_t* mp_obj_new_namedtuple_base(GlobalData* data, long n_fields, byte** fields)
    {
        var o = (_mp_obj_namedtuple_type_t*)m_malloc0(data, sizeof(_mp_obj_namedtuple_type_t) + 8 * n_fields, 0);
        o->@base = data->objtuple.mp_type_tuple;
        o->@base.print = &namedtuple_print; o->@base.make_new = &namedtuple_make_new; o->@base.attr = &namedtuple_attr; o->@base.parent = &data->objtuple.mp_type_tuple;
        o->n_fields = n_fields;
        for (long i = 0; i < n_fields; i++) (&o->fields)[i] = mp_obj_str_get_qstr(data, fields[i]);
        return o;
    }
    public static void mp_obj_tuple_print(GlobalData* data, mp_print_t* print, byte* o_in, int kind)
    {
        long len; var items = seq_items(data, o_in, &len); bool brackets = is_list(data, o_in) || kind == PRINT_JSON;
        mp_print_str(data, print, cstr(brackets ? "["u8 : "("u8));
        for (long i = 0; i < len; i++)
        {
            if (i > 0) mp_print_str(data, print, cstr(", "u8));
            mp_obj_print_helper(data, print, items[i], kind == PRINT_JSON ? kind : PRINT_REPR);
        }
        mp_print_str(data, print, cstr(brackets ? "]"u8 : len == 1 ? ",)"u8 : ")"u8));
    }
    public static byte* mp_obj_tuple_unary_op(GlobalData* data, int op, byte* self_in)
    {
        long len; var items = seq_items(data, self_in, &len); var hash = (ulong)len;
        if (op == MP_UNARY_OP_HASH && is_list(data, self_in)) raise_for_type(data, "unhashable type: '%s'"u8, self_in);
        if (op != MP_UNARY_OP_HASH) return op == MP_UNARY_OP_BOOL ? mp_obj_new_bool(data, len != 0) : op == MP_UNARY_OP_LEN ? MP_OBJ_NEW_SMALL_INT(len) : null;
        for (long i = 0; i < len; i++) hash = hash * 1000003 ^ map_hash(data, items[i]);
        return MP_OBJ_NEW_SMALL_INT((long)(hash >> 2));
    }
    public static byte* mp_obj_tuple_binary_op(GlobalData* data, int op, byte* lhs, byte* rhs)
    {
        long len1, len2, times = 0; var items1 = seq_items(data, lhs, &len1); bool list = is_list(data, lhs);
        if (op == MP_BINARY_OP_CONTAINS) return mp_obj_new_bool(data, mp_seq_count_obj(data, items1, len1, rhs) != MP_OBJ_NEW_SMALL_INT(0));
        var a = stackalloc byte*[] { list && op == MP_BINARY_OP_INPLACE_ADD ? lhs : mp_obj_new_list(data, 0, null), lhs };
        bool multiply = (op == MP_BINARY_OP_MULTIPLY || op == MP_BINARY_OP_INPLACE_MULTIPLY) && mp_obj_get_int_maybe(data, rhs, &times) != 0;
        if (!multiply && a[0] != lhs && (list != is_list(data, rhs) || mp_obj_get_type(data, rhs)->getiter != data->objtuple.mp_type_tuple.getiter)) return op == MP_BINARY_OP_EQUAL ? mp_const_false(data) : null;
        if (!multiply && op != MP_BINARY_OP_ADD && op != MP_BINARY_OP_INPLACE_ADD) return op <= MP_BINARY_OP_NOT_EQUAL ? mp_obj_new_bool(data, mp_seq_cmp_objs(data, op, items1, len1, seq_items(data, rhs, &len2), len2) != 0) : null;
        for (long i = a[0] == lhs ? 1 : 0; i < (multiply ? times : 2); i++) { a[1] = multiply || i == 0 ? lhs : rhs; list_extend(data, 2, a); }
        return list ? a[0] : mp_obj_new_tuple(data, ((mp_obj_list_t*)a[0])->len, ((mp_obj_list_t*)a[0])->items);
    }
    public static byte* mp_obj_new_tuple(GlobalData* data, long n, byte** items)
    {
        if (n == 0) return mp_const_empty_tuple(data);
        var o = (mp_obj_tuple_t*)m_malloc0(data, 16 + 8 * n, 0);
        o->type = &data->objtuple.mp_type_tuple; o->len = n;
        if (items != null) Buffer.MemoryCopy(items, &o->items, n * 8, n * 8);
        return (byte*)o;
    }
    public static byte* mp_obj_tuple_subscr(GlobalData* data, byte* self_in, byte* index, byte* value)
    {
        long len; var items = seq_items(data, self_in, &len); var l = (mp_obj_list_t*)self_in; mp_bound_slice_t s;
        if (value != MP_OBJ_SENTINEL && !is_list(data, self_in)) return null;
        if (!mp_obj_is_type(index, &data->objslice.mp_type_slice))
        {
            var i = mp_get_index(data, mp_obj_get_type(data, self_in), len, index, 0);
            if (value == MP_OBJ_SENTINEL) return items[i];
            if (value == null) list_replace(data, l, i, 1, null, 0); else items[i] = value;
            return mp_const_none(data);
        }
        if (value != MP_OBJ_SENTINEL) return null;
        mp_obj_slice_indices(data, index, len, &s);
        var list = (mp_obj_list_t*)mp_seq_extract_slice(data, len, items, &s);
        return is_list(data, self_in) ? (byte*)list : mp_obj_new_tuple(data, list->len, list->items);
    }
    static byte* seq_it_iternext(GlobalData* data, byte* self_in)
    {
        var it = (mp_obj_seq_it_t*)self_in; long len; var items = seq_items(data, it->seq, &len);
        return it->cur < len ? items[it->cur++] : MP_OBJ_STOP_ITERATION;
    }
    public static byte* mp_obj_tuple_getiter(GlobalData* data, byte* o_in, mp_obj_iter_buf_t* iter_buf)
    {
        var it = iter_buf != null ? (mp_obj_seq_it_t*)iter_buf : m_new_obj<mp_obj_seq_it_t>(data);
        *it = new mp_obj_seq_it_t { type = &data->objpolyiter.mp_type_polymorph_iter, iternext = &seq_it_iternext, seq = o_in };
        return (byte*)it;
    }
    public static void mp_obj_tuple_get(GlobalData* data, byte* self_in, long* len, byte*** items) { *len = ((mp_obj_tuple_t*)self_in)->len; *items = &((mp_obj_tuple_t*)self_in)->items; }
    public static void mp_obj_tuple_del(GlobalData* data, byte* self_in) => m_free(data, self_in);
    public static long mp_seq_multiply_len(GlobalData* data, long item_sz, long len)
    {
        if (len != 0 && item_sz > long.MaxValue / len) mp_raise_msg(data, &data->objexcept.mp_type_OverflowError, translate(data, &data->sequence._str));
        return item_sz * len;
    }
    public static void mp_seq_multiply(GlobalData* data, byte* items, long item_sz, long len, long times, byte* dest)
    {
        for (long i = 0, n = item_sz * len; i < times; i++) Buffer.MemoryCopy(items, dest + i * n, n, n);
    }
    public static byte* mp_seq_extract_slice(GlobalData* data, long len, byte** seq, mp_bound_slice_t* indexes)
    {
        var list = mp_obj_new_list(data, 0, null);
        for (long i = indexes->start; indexes->step > 0 ? i < indexes->stop : i > indexes->stop; i += indexes->step) mp_obj_list_append(data, list, seq[i]);
        return list;
    }
    static byte cmp_result(long op, long order) =>
        (byte)((op == MP_BINARY_OP_LESS ? order < 0 : op == MP_BINARY_OP_MORE ? order > 0 : op == MP_BINARY_OP_LESS_EQUAL ? order <= 0 : op == MP_BINARY_OP_MORE_EQUAL ? order >= 0 : op == MP_BINARY_OP_NOT_EQUAL ? order != 0 : order == 0) ? 1 : 0);
    public static byte mp_seq_cmp_bytes(GlobalData* data, long op, byte* data1, long len1, byte* data2, long len2) =>
        cmp_result(op, new ReadOnlySpan<byte>(data1, (int)len1).SequenceCompareTo(new ReadOnlySpan<byte>(data2, (int)len2)));
    public static byte mp_seq_cmp_objs(GlobalData* data, long op, byte** items1, long len1, byte** items2, long len2)
    {
        bool equality = op == MP_BINARY_OP_EQUAL || op == MP_BINARY_OP_NOT_EQUAL;
        for (long i = 0; i < len1 && i < len2 && !(equality && len1 != len2); i++)
            if (mp_obj_equal(data, items1[i], items2[i]) == 0) return equality ? cmp_result(op, 1) : mp_obj_is_true(data, mp_binary_op(data, (int)op, items1[i], items2[i]));
        return cmp_result(op, len1.CompareTo(len2));
    }
    public static byte* mp_seq_index_obj(GlobalData* data, byte** items, long len, long n_args, byte** args)
    {
        var type = mp_obj_get_type(data, args[0]);
        long start = n_args > 2 ? mp_get_index(data, type, len, args[2], 1) : 0, stop = n_args > 3 ? mp_get_index(data, type, len, args[3], 1) : len;
        for (long i = start; i < stop; i++) if (mp_obj_equal(data, items[i], args[1]) != 0) return MP_OBJ_NEW_SMALL_INT(i);
        mp_raise_ValueError(data, translate(data, &data->sequence._str_1));
        return null;
    }
    public static byte* mp_seq_count_obj(GlobalData* data, byte** items, long len, byte* value)
    {
        long count = 0;
        for (long i = 0; i < len; i++) count += mp_obj_equal(data, items[i], value);
        return MP_OBJ_NEW_SMALL_INT(count);
    }
}
