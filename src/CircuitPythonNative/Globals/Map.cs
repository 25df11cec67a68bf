using System;
namespace CircuitPythonNative;
/// A view of a dict's items (kind 0), keys (1) or values (2); also its iterator.
public unsafe struct mp_obj_dict_view_t { public _mp_obj_type_t* type; public mp_obj_dict_t* dict; public long kind, cur; }
/// Maps keep entries [0, used) in insertion order (a removed one goes to position used, key MP_OBJ_SENTINEL);
/// unordered maps have 2 * alloc ints after the entries: a hash index of entry + 1 (0 = empty).
public static unsafe partial class Globals
{
    static int obj_text(GlobalData* data, byte* o, byte** text, long* len)
    {
        if (mp_obj_is_qstr(o)) { *text = qstr_data(data, MP_OBJ_QSTR_VALUE(o), len); return 1; }
        var s = (mp_obj_str_t*)o; var str = &data->objstr.mp_type_str;
        if (!mp_obj_is_obj(o) || s->type != str && s->type != str + 1) return 0;
        *text = s->data; *len = s->len;
        return s->type == str ? 1 : 2;
    }
    static ulong map_hash(GlobalData* data, byte* key)
    {
        byte* p; long n; ulong h = 5381;
        if (mp_obj_is_small_int(key)) return (ulong)MP_OBJ_SMALL_INT_VALUE(key);
        if (obj_text(data, key, &p, &n) == 0) return (ulong)MP_OBJ_SMALL_INT_VALUE(mp_unary_op(data, MP_UNARY_OP_HASH, key));
        while (n-- > 0) h = h * 33 ^ *p++;
        return h;
    }
    static int* map_index(mp_map_t* map) => (int*)(map->table + map->alloc);
    static long map_probe(GlobalData* data, mp_map_t* map, byte* key, bool compare)
    {
        var index = map_index(map); var n = 2 * map->alloc; var pos = (long)(map_hash(data, key) % (ulong)n);
        while (index[pos] != 0 && !(compare && mp_obj_equal(data, map->table[index[pos] - 1].key, key) != 0)) pos = (pos + 1) % n;
        return pos;
    }
    static void map_resize(GlobalData* data, mp_map_t* map, long n)
    {
        var old = map->table;
        if (n != map->alloc)
        {
            map->table = n == 0 ? null : (mp_map_elem_t*)m_malloc0(data, n * 24, 0);
            if (old != null) { Buffer.MemoryCopy(old, map->table, n * 16, map->used * 16L); m_free(data, (byte*)old); }
            map->alloc = n;
        }
        if (map->is_ordered != 0 || n == 0) return;
        new Span<int>(map_index(map), (int)(2 * n)).Clear();
        for (int i = 0; i < map->used; i++) map_index(map)[map_probe(data, map, map->table[i].key, false)] = i + 1;
    }
    public static void mp_map_init(GlobalData* data, mp_map_t* map, long n) { *map = new mp_map_t { all_keys_are_qstrs = 1 }; map_resize(data, map, n); }
    public static void mp_map_init_fixed_table(GlobalData* data, mp_map_t* map, long n, byte** table) =>
        *map = new mp_map_t { all_keys_are_qstrs = 1, is_fixed = 1, is_ordered = 1, used = (int)n, alloc = n, table = (mp_map_elem_t*)table };
    public static void mp_map_deinit(GlobalData* data, mp_map_t* map)
    {
        if (map->is_fixed == 0) m_free(data, (byte*)map->table);
        map->used = 0; map->alloc = 0; map->table = null;
    }
    public static void mp_map_clear(GlobalData* data, mp_map_t* map) { mp_map_deinit(data, map); map->all_keys_are_qstrs = 1; map->is_fixed = 0; }
    public static mp_map_elem_t* mp_map_lookup(GlobalData* data, mp_map_t* map, byte* index, int lookup_kind)
    {
        long i = -1, pos = 0; bool ordered = map->is_ordered != 0; var t = map->table;
        if (ordered) { for (long k = 0; k < map->used && i < 0; k++) if (mp_obj_equal(data, t[k].key, index) != 0) i = k; }
        else if (map->alloc != 0) i = map_index(map)[pos = map_probe(data, map, index, true)] - 1;
        if (i >= 0 && (lookup_kind != MP_MAP_LOOKUP_REMOVE_IF_FOUND || map->is_fixed != 0)) return t + i;
        if (i >= 0)
        {
            var value = t[i].value;
            Buffer.MemoryCopy(t + i + 1, t + i, (map->alloc - i) * 16, (map->used - i - 1) * 16);
            t[--map->used] = new mp_map_elem_t { key = MP_OBJ_SENTINEL, value = value };
            map_resize(data, map, map->alloc);
            return t + map->used;
        }
        if (lookup_kind != MP_MAP_LOOKUP_ADD_IF_NOT_FOUND || map->is_fixed != 0) return null;
        if (map->used == map->alloc) { map_resize(data, map, map->alloc * 2 + 4); if (!ordered) pos = map_probe(data, map, index, false); }
        if (!ordered) map_index(map)[pos] = map->used + 1;
        if (!mp_obj_is_qstr(index)) map->all_keys_are_qstrs = 0;
        var elem = map->table + map->used++;
        *elem = new mp_map_elem_t { key = index };
        return elem;
    }
    public static byte* mp_obj_dict_get(GlobalData* data, byte* self_in, byte* index) => dict_get_helper(data, self_in, index, null, MP_MAP_LOOKUP);
    public static void mp_obj_dict_init(GlobalData* data, mp_obj_dict_t* dict, long n_args) { dict->type = &data->objdict.mp_type_dict; mp_map_init(data, &dict->map, n_args); }
    public static byte* mp_obj_new_dict(GlobalData* data, long n_args) { var d = m_new_obj<mp_obj_dict_t>(data); mp_obj_dict_init(data, d, n_args); return (byte*)d; }
    public static long mp_obj_dict_len(GlobalData* data, byte* self_in) => ((mp_obj_dict_t*)self_in)->map.used;
    public static byte* mp_obj_dict_store(GlobalData* data, byte* self_in, byte* key, byte* value)
    {
        mp_map_lookup(data, mp_obj_dict_get_map(data, self_in), key, MP_MAP_LOOKUP_ADD_IF_NOT_FOUND)->value = value;
        return self_in;
    }
    public static byte* mp_obj_dict_delete(GlobalData* data, byte* self_in, byte* key) { dict_get_helper(data, self_in, key, null, MP_MAP_LOOKUP_REMOVE_IF_FOUND); return self_in; }
    public static mp_map_t* mp_obj_dict_get_map(GlobalData* data, byte* self_in) => &((mp_obj_dict_t*)self_in)->map;
    static byte* dict_get_helper(GlobalData* data, byte* self, byte* key, byte* deflt, int kind)
    {
        var elem = mp_map_lookup(data, mp_obj_dict_get_map(data, self), key, kind);
        if (elem != null && elem->value != null) return elem->value;
        if (deflt == null) nlr_jump(data, mp_obj_new_exception_arg1(data, &data->objexcept.mp_type_KeyError, key));
        if (elem != null) elem->value = deflt;
        return deflt;
    }
    static byte* dict_get(GlobalData* data, long n, byte** a) => dict_get_helper(data, a[0], a[1], n > 2 ? a[2] : mp_const_none(data), MP_MAP_LOOKUP);
    static byte* dict_pop(GlobalData* data, long n, byte** a) => dict_get_helper(data, a[0], a[1], n > 2 ? a[2] : null, MP_MAP_LOOKUP_REMOVE_IF_FOUND);
    static byte* dict_setdefault(GlobalData* data, long n, byte** a) => dict_get_helper(data, a[0], a[1], n > 2 ? a[2] : mp_const_none(data), MP_MAP_LOOKUP_ADD_IF_NOT_FOUND);
    static void dict_fill(GlobalData* data, byte* self, byte* other, byte* value)
    {
        byte* item; byte** pair = null;
        var it = value == null && mp_obj_is_type(other, &data->objdict.mp_type_dict) ? dict_view(data, other, 0, 1, null) : mp_getiter(data, other, null);
        while ((item = mp_iternext(data, it)) != MP_OBJ_STOP_ITERATION)
        {
            if (value == null) mp_obj_get_array_fixed_n(data, item, 2, &pair);
            mp_obj_dict_store(data, self, value == null ? pair[0] : item, value == null ? pair[1] : value);
        }
    }
    static byte* dict_update(GlobalData* data, long n, byte** a, mp_map_t* kw_args)
    {
        if (n > 1) dict_fill(data, a[0], a[1], null);
        for (long i = 0; kw_args != null && i < kw_args->used; i++) mp_obj_dict_store(data, a[0], kw_args->table[i].key, kw_args->table[i].value);
        return mp_const_none(data);
    }
    static byte* dict_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args)
    {
        mp_arg_check_num(data, n_args, kw_args, 0, 1, 1);
        var all = stackalloc byte*[] { mp_obj_new_dict(data, 0), n_args > 0 ? args[0] : null };
        dict_update(data, n_args + 1, all, kw_args);
        return all[0];
    }
    static byte* dict_copy(GlobalData* data, long n, byte** a) { var c = mp_obj_new_dict(data, mp_obj_dict_len(data, a[0])); dict_fill(data, c, a[0], null); return c; }
    static byte* dict_clear(GlobalData* data, long n, byte** a) { mp_map_clear(data, mp_obj_dict_get_map(data, a[0])); return mp_const_none(data); }
    static byte* dict_popitem(GlobalData* data, long n, byte** a)
    {
        var map = mp_obj_dict_get_map(data, a[0]);
        if (map->used == 0) mp_raise_msg(data, &data->objexcept.mp_type_KeyError, MP_ERROR_TEXT(data, "popitem(): dictionary is empty"u8));
        var item = mp_obj_new_tuple(data, 2, (byte**)(map->table + map->used - 1));
        mp_map_lookup(data, map, map->table[map->used - 1].key, MP_MAP_LOOKUP_REMOVE_IF_FOUND);
        return item;
    }
    static byte* dict_fromkeys(GlobalData* data, long n, byte** a) { var d = mp_obj_new_dict(data, 0); dict_fill(data, d, a[1], n > 2 ? a[2] : mp_const_none(data)); return d; }
    static byte* dict_view(GlobalData* data, byte* o, long kind, long type, mp_obj_iter_buf_t* iter_buf)
    {
        var v = iter_buf != null ? (mp_obj_dict_view_t*)iter_buf : m_new_obj<mp_obj_dict_view_t>(data); var view = (mp_obj_dict_view_t*)o;
        *v = mp_obj_is_type(o, &data->objdict.mp_type_dict) ? new mp_obj_dict_view_t { dict = (mp_obj_dict_t*)o, kind = kind } : new mp_obj_dict_view_t { dict = view->dict, kind = view->kind };
        v->type = &data->objdict.mp_type_dict_view + type;
        return (byte*)v;
    }
    static byte* dict_items(GlobalData* data, long n, byte** a) => dict_view(data, a[0], 0, 0, null);
    static byte* dict_keys(GlobalData* data, long n, byte** a) => dict_view(data, a[0], 1, 0, null);
    static byte* dict_values(GlobalData* data, long n, byte** a) => dict_view(data, a[0], 2, 0, null);
    static byte* dict_getiter(GlobalData* data, byte* self, mp_obj_iter_buf_t* iter_buf) => dict_view(data, self, 1, 1, iter_buf);
    static byte* dict_view_iternext(GlobalData* data, byte* self)
    {
        var it = (mp_obj_dict_view_t*)self;
        if (it->cur >= it->dict->map.used) return MP_OBJ_STOP_ITERATION;
        var e = it->dict->map.table + it->cur++;
        return it->kind == 1 ? e->key : it->kind == 2 ? e->value : mp_obj_new_tuple(data, 2, (byte**)e);
    }
    static void dict_print(GlobalData* data, mp_print_t* print, byte* self, int kind)
    {
        bool dict = mp_obj_is_type(self, &data->objdict.mp_type_dict); var k = dict ? 3 : ((mp_obj_dict_view_t*)self)->kind; byte* item;
        if (kind != PRINT_JSON) kind = PRINT_REPR;
        if (!dict) mp_printf(data, print, cstr("%q(["u8), k == 0 ? MP_QSTR_dict_items : k == 1 ? MP_QSTR_dict_keys : MP_QSTR_dict_values);
        else mp_print_str(data, print, cstr("{"u8));
        for (var it = dict_view(data, self, 0, 1, null); (item = dict_view_iternext(data, it)) != MP_OBJ_STOP_ITERATION;)
        {
            if (((mp_obj_dict_view_t*)it)->cur > 1) mp_print_str(data, print, cstr(", "u8));
            if (!dict) { mp_obj_print_helper(data, print, item, kind); continue; }
            mp_obj_print_helper(data, print, (&((mp_obj_tuple_t*)item)->items)[0], kind);
            mp_print_str(data, print, cstr(": "u8));
            mp_obj_print_helper(data, print, (&((mp_obj_tuple_t*)item)->items)[1], kind);
        }
        mp_print_str(data, print, cstr(dict ? "}"u8 : "])"u8));
    }
    static byte* dict_unary_op(GlobalData* data, int op, byte* self)
    {
        var len = mp_obj_is_type(self, &data->objdict.mp_type_dict) ? mp_obj_dict_len(data, self) : ((mp_obj_dict_view_t*)self)->dict->map.used;
        if (op == MP_UNARY_OP_HASH) raise_for_type(data, "unhashable type: '%s'"u8, self);
        return op == MP_UNARY_OP_BOOL ? mp_obj_new_bool(data, len != 0) : op == MP_UNARY_OP_LEN ? MP_OBJ_NEW_SMALL_INT(len) : null;
    }
    static byte* dict_binary_op(GlobalData* data, int op, byte* lhs, byte* rhs)
    {
        var view = (mp_obj_dict_view_t*)lhs;
        if (!mp_obj_is_type(lhs, &data->objdict.mp_type_dict)) return op == MP_BINARY_OP_CONTAINS && view->kind == 1 ? dict_binary_op(data, op, (byte*)view->dict, rhs) : null;
        var map = mp_obj_dict_get_map(data, lhs);
        if (op == MP_BINARY_OP_CONTAINS) return mp_obj_new_bool(data, mp_map_lookup(data, map, rhs, MP_MAP_LOOKUP) != null);
        if (op != MP_BINARY_OP_EQUAL) return null;
        bool equal = mp_obj_is_type(rhs, &data->objdict.mp_type_dict) && mp_obj_dict_len(data, rhs) == map->used;
        for (long i = 0; equal && i < map->used; i++)
        {
            var e = mp_map_lookup(data, mp_obj_dict_get_map(data, rhs), map->table[i].key, MP_MAP_LOOKUP);
            equal = e != null && mp_obj_equal(data, e->value, map->table[i].value) != 0;
        }
        return mp_obj_new_bool(data, equal);
    }
    static byte* dict_subscr(GlobalData* data, byte* self, byte* index, byte* value)
    {
        if (value == MP_OBJ_SENTINEL) return mp_obj_dict_get(data, self, index);
        if (value == null) mp_obj_dict_delete(data, self, index); else mp_obj_dict_store(data, self, index, value);
        return mp_const_none(data);
    }
    static readonly int[] dict_method_arities = { 0x11, 0x11, 0x32, 0x11, 0x11, 0x11, 0x32, 0x11, 0x32, 0x121, 0x32 };
    static readonly delegate*<GlobalData*, long, byte**, byte*>[] dict_method_funs =
        { &dict_clear, &dict_copy, &dict_get, &dict_items, &dict_keys, &dict_values, &dict_pop, &dict_popitem, &dict_setdefault, (delegate*<GlobalData*, long, byte**, byte*>)(delegate*<GlobalData*, long, byte**, mp_map_t*, byte*>)&dict_update, &dict_fromkeys };
    static void init_dict(GlobalData* data)
    {
        var d = &data->objdict; var t = mp_init_type(data, &d->mp_type_dict, MP_QSTR_dict);
        t->print = &dict_print; t->make_new = &dict_make_new; t->unary_op = &dict_unary_op; t->binary_op = &dict_binary_op; t->subscr = &dict_subscr; t->getiter = &dict_getiter;
        init_locals(data, t, &d->dict_locals_dict, d->dict_locals_table, d->dict_methods, "clear copy get items keys values pop popitem setdefault update fromkeys", dict_method_arities, dict_method_funs);
        d->dict_fromkeys_obj = new _mp_obj_fun_builtin_fixed_t { type = &data->objtype.mp_type_classmethod, fun = (byte*)(d->dict_methods + 30) };
        ((long*)d->dict_locals_table)[21] = (long)&d->dict_fromkeys_obj;
        t = mp_init_type(data, &d->mp_type_dict_view, MP_QSTR_dict_view);
        t->print = &dict_print; t->unary_op = &dict_unary_op; t->binary_op = &dict_binary_op; t->getiter = &dict_getiter;
        t = mp_init_type(data, &d->mp_type_dict_view_it, MP_QSTR_iterator);
        t->getiter = &mp_identity_getiter; t->iternext = &dict_view_iternext;
    }
}
