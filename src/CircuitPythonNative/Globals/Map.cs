/*
 * Implements the hash map behind dicts, module globals and keyword arguments, and the dict type
 * built on it. Entries sit in insertion order in one array. Unless the map is ordered, an index of
 * 2 × alloc int slots follows them, where each slot is 0 when empty or holds an entry position
 * plus 1, and lookups probe it linearly. Fixed maps wrap a caller's table and are scanned
 * linearly. mp_map_lookup handles finding, adding and removing; dict functions, methods, views and
 * view iterators sit over it, and init_dict installs them on the types.
 */
namespace CircuitPythonNative;
/// A view of a dict's keys (kind 0), values (1) or items (2); as its iterator, cur is the next entry.
public unsafe struct mp_obj_dict_view_t { public _mp_obj_type_t* type; public mp_obj_dict_t* dict; public long kind, cur; }
public static unsafe partial class Globals
{
    /// <summary>
    /// Hashing goes through the unary hash operator, whose small-int result is read as unsigned so
    /// a negative hash still picks a valid slot.
    /// </summary>
    static ulong map_hash(GlobalData* data, byte* k) => (ulong)MP_OBJ_SMALL_INT_VALUE(mp_unary_op(data, MP_UNARY_OP_HASH, k));
    static int* map_index(mp_map_t* m) => (int*)(m->table + m->alloc);
    static long map_probe(GlobalData* data, mp_map_t* m, byte* key, bool compare)
    {
        // Probing starts at hash modulo 2 × alloc and steps by one, wrapping around. It stops at
        // an empty slot, or, when compare is set, at the slot of an equal key. At most alloc of
        // the 2 × alloc slots are ever used, so an empty slot always exists.
        var x = map_index(m); var n = 2 * m->alloc; var p = (long)(map_hash(data, key) % (ulong)n);
        while (x[p] != 0 && !(compare && mp_obj_equal(data, m->table[x[p] - 1].key, key) != 0)) p = (p + 1) % n;
        return p;
    }
    static void map_resize(GlobalData* data, mp_map_t* m, long n)
    {
        // Each entry takes 16 bytes and its two index slots take 8 more, hence 24 bytes per entry.
        if (n != m->alloc) { m->table = (mp_map_elem_t*)m_realloc(data, (byte*)m->table, n * 24); m->alloc = n; }
        if (m->is_ordered != 0) return;
        // Positions change on growth and on removal, so the index is cleared and rebuilt from
        // every live entry.
        new Span<int>(map_index(m), (int)(2 * n)).Clear();
        for (int i = 0; i < m->used; i++) map_index(m)[map_probe(data, m, m->table[i].key, false)] = i + 1;
    }
    /// <summary>
    /// all_keys_are_qstrs starts true and is cleared by the first non-qstr key added.
    /// </summary>
    public static void mp_map_init(GlobalData* data, mp_map_t* m, long n) { *m = new mp_map_t { all_keys_are_qstrs = 1 }; map_resize(data, m, n); }
    /// <summary>
    /// The caller's array is used in place as n key/value pairs. Being fixed and ordered, it is
    /// searched linearly and never resized or freed.
    /// </summary>
    public static void mp_map_init_fixed_table(GlobalData* data, mp_map_t* m, long n, byte** table) =>
        *m = new mp_map_t { all_keys_are_qstrs = 1, is_fixed = 1, is_ordered = 1, used = (int)n, alloc = n, table = (mp_map_elem_t*)table };
    public static void mp_map_deinit(GlobalData* data, mp_map_t* m) { if (m->is_fixed == 0) m_free(data, (byte*)m->table); m->alloc = m->used = 0; m->table = null; }
    /// <summary>
    /// Clearing leaves an empty growable map, even when the map was fixed.
    /// </summary>
    public static void mp_map_clear(GlobalData* data, mp_map_t* m) { mp_map_deinit(data, m); m->all_keys_are_qstrs = 1; m->is_fixed = 0; }
    public static mp_map_elem_t* mp_map_lookup(GlobalData* data, mp_map_t* m, byte* ix, int lk)
    {
        long i = m->used; var t = m->table;
        // Ordered maps are scanned from the last entry back. An empty unordered map skips probing,
        // which would otherwise take a modulo of zero.
        if (m->is_ordered != 0) while (--i >= 0 && mp_obj_equal(data, t[i].key, ix) == 0) { }
        else i = m->alloc == 0 ? -1 : map_index(m)[map_probe(data, m, ix, true)] - 1;
        if (i >= 0)
        {
            // Fixed maps return the entry even on a removal request, so nothing is deleted from
            // them.
            if (lk != MP_MAP_LOOKUP_REMOVE_IF_FOUND || m->is_fixed != 0) return t + i;
            var v = t[i].value;
            // Later entries shift down one place, which keeps insertion order. The freed last slot
            // gets a sentinel key and the removed value, and its address is returned. For a, b, c,
            // removing b leaves a, c and returns the slot after c, holding b's value.
            Buffer.MemoryCopy(t + i + 1, t + i, (m->alloc - i) * 16, (m->used - i - 1) * 16);
            t[--m->used] = new mp_map_elem_t { key = MP_OBJ_SENTINEL, value = v };
            map_resize(data, m, m->alloc); return t + m->used;
        }
        if (lk != MP_MAP_LOOKUP_ADD_IF_NOT_FOUND || m->is_fixed != 0) return null;
        // A full map grows to 2 × alloc + 4, so capacity goes 0, 4, 12, 28.
        if (m->used == m->alloc) map_resize(data, m, m->alloc * 2 + 4);
        if (m->is_ordered == 0) map_index(m)[map_probe(data, m, ix, false)] = m->used + 1;
        if (!mp_obj_is_qstr(ix)) m->all_keys_are_qstrs = 0;
        // The new entry's value starts null, and the caller sets it.
        var e = m->table + m->used++; *e = new mp_map_elem_t { key = ix }; return e;
    }
    public static byte* mp_obj_dict_get(GlobalData* data, byte* self, byte* ix) => dict_get_helper(data, self, ix, null, MP_MAP_LOOKUP);
    public static void mp_obj_dict_init(GlobalData* data, mp_obj_dict_t* dict, long na) { dict->type = &data->objdict.mp_type_dict; mp_map_init(data, &dict->map, na); }
    public static byte* mp_obj_new_dict(GlobalData* data, long na) { var d = m_new_obj<mp_obj_dict_t>(data); mp_obj_dict_init(data, d, na); return (byte*)d; }
    public static long mp_obj_dict_len(GlobalData* data, byte* self) => ((mp_obj_dict_t*)self)->map.used;
    public static byte* mp_obj_dict_store(GlobalData* data, byte* self, byte* key, byte* value) { mp_map_lookup(data, &((mp_obj_dict_t*)self)->map, key, MP_MAP_LOOKUP_ADD_IF_NOT_FOUND)->value = value; return self; }
    public static byte* mp_obj_dict_delete(GlobalData* data, byte* self, byte* key) { dict_get_helper(data, self, key, null, MP_MAP_LOOKUP_REMOVE_IF_FOUND); return self; }
    public static mp_map_t* mp_obj_dict_get_map(GlobalData* data, byte* self) => &((mp_obj_dict_t*)self)->map;
    static byte* dict_get_helper(GlobalData* data, byte* self, byte* key, byte* deflt, int kind)
    {
        var e = mp_map_lookup(data, &((mp_obj_dict_t*)self)->map, key, kind);
        // A present value is returned; for a removal the freed slot still holds it.
        if (e != null && e->value != null) return e->value;
        // A miss with no default raises KeyError carrying the key.
        if (deflt == null) nlr_jump(data, mp_obj_new_exception_arg1(data, &data->objexcept.mp_type_KeyError, key));
        // Otherwise the default is returned, and after an add it is also stored in the new entry,
        // which is how setdefault inserts.
        return e != null ? e->value = deflt : deflt;
    }
    /// <summary>
    /// get defaults to None. pop has no default, so a missing key raises. setdefault adds the key
    /// with the default, None unless one is given.
    /// </summary>
    static byte* dict_get(GlobalData* data, long n, byte** a) => dict_get_helper(data, a[0], a[1], n > 2 ? a[2] : mp_const_none(data), MP_MAP_LOOKUP);
    static byte* dict_pop(GlobalData* data, long n, byte** a) => dict_get_helper(data, a[0], a[1], n > 2 ? a[2] : null, MP_MAP_LOOKUP_REMOVE_IF_FOUND);
    static byte* dict_setdefault(GlobalData* data, long n, byte** a) => dict_get_helper(data, a[0], a[1], n > 2 ? a[2] : mp_const_none(data), MP_MAP_LOOKUP_ADD_IF_NOT_FOUND);
    static void dict_fill(GlobalData* data, byte* self, byte* other, byte* value)
    {
        byte** p = null;
        // With a null value the source yields pairs, and a dict source is read through its items
        // view. With a value, every element of other becomes a key mapped to that value.
        for (byte* x, it = mp_getiter(data, value == null && dotnet_obj_is_dict(data, other) != 0 ? dict_items(data, 1, &other) : other, null); (x = mp_iternext(data, it)) != MP_OBJ_STOP_ITERATION;)
        {
            // Each pair must be a sequence of exactly two; for example, ("a", 1) stores a → 1.
            if (value == null) mp_obj_get_array_fixed_n(data, x, 2, &p);
            mp_obj_dict_store(data, self, value == null ? p[0] : x, value == null ? p[1] : value);
        }
    }
    static byte* dict_update(GlobalData* data, long n, byte** a, mp_map_t* kw)
    {
        if (n > 1) dict_fill(data, a[0], a[1], null);
        // Keyword arguments are stored after the positional source, so they win on a repeated key.
        for (long i = 0; kw != null && i < kw->used; i++) mp_obj_dict_store(data, a[0], kw->table[i].key, kw->table[i].value);
        return mp_const_none(data);
    }
    static byte* dict_make_new(GlobalData* data, _mp_obj_type_t* type, long na, byte** args, mp_map_t* kw)
    {
        mp_arg_check_num(data, na, kw, 0, 1, 1);
        // dict_update takes the new dict at a[0] and reads a source from a[1] only when na is at
        // least 1.
        var a = stackalloc byte*[] { mp_obj_new_dict(data, 0), na > 0 ? args[0] : null };
        dict_update(data, na + 1, a, kw); return a[0];
    }
    /// <summary>
    /// The copy is a new dict filled from the old one's items, holding the same value objects.
    /// </summary>
    static byte* dict_copy(GlobalData* data, long n, byte** a) => dict_make_new(data, null, 1, a, null);
    static byte* dict_clear(GlobalData* data, long n, byte** a) { mp_map_clear(data, &((mp_obj_dict_t*)a[0])->map); return mp_const_none(data); }
    static byte* dict_popitem(GlobalData* data, long n, byte** a)
    {
        var m = &((mp_obj_dict_t*)a[0])->map;
        if (m->used == 0) raise_msg(data, &data->objexcept.mp_type_KeyError, "popitem(): dictionary is empty"u8);
        // The last entry is the newest. Its key and value are read as a two-element array to build
        // the tuple before the entry is removed.
        var e = m->table + m->used - 1; var r = mp_obj_new_tuple(data, 2, (byte**)e);
        mp_map_lookup(data, m, e->key, MP_MAP_LOOKUP_REMOVE_IF_FOUND); return r;
    }
    /// <summary>
    /// As a classmethod, a[0] is the class and a[1] the iterable of keys.
    /// </summary>
    static byte* dict_fromkeys(GlobalData* data, long n, byte** a) { var d = mp_obj_new_dict(data, 0); dict_fill(data, d, a[1], n > 2 ? a[2] : mp_const_none(data)); return d; }
    /// A view (or, in ib, an iterator) of kind over a dict, or of the kind of the view o.
    static byte* dict_view(GlobalData* data, byte* o, long kind, mp_obj_iter_buf_t* ib)
    {
        // Inside the caller's iterator buffer the view becomes an iterator; otherwise a new heap
        // view is made. A source that is already a view is copied with its own kind, so iterating
        // a values view yields values whatever kind was requested.
        var v = ib != null ? (mp_obj_dict_view_t*)ib : m_new_obj<mp_obj_dict_view_t>(data);
        *v = dotnet_obj_is_dict(data, o) != 0 ? new mp_obj_dict_view_t { dict = (mp_obj_dict_t*)o, kind = kind } : *(mp_obj_dict_view_t*)o;
        v->type = ib != null ? &data->objdict.mp_type_dict_view_it : &data->objdict.mp_type_dict_view; return (byte*)v;
    }
    static byte* dict_items(GlobalData* data, long n, byte** a) => dict_view(data, a[0], 2, null);
    static byte* dict_keys(GlobalData* data, long n, byte** a) => dict_view(data, a[0], 0, null);
    static byte* dict_values(GlobalData* data, long n, byte** a) => dict_view(data, a[0], 1, null);
    /// <summary>
    /// Iterating a dict gives its keys.
    /// </summary>
    static byte* dict_getiter(GlobalData* data, byte* self, mp_obj_iter_buf_t* ib) => dict_view(data, self, 0, ib);
    static byte* dict_view_iternext(GlobalData* data, byte* self)
    {
        // cur advances on every call, even past the end, so a finished iterator keeps returning
        // STOP_ITERATION. Kinds 0 and 1 pick the key or the value from the entry's two pointers;
        // kind 2 builds a (key, value) tuple.
        var v = (mp_obj_dict_view_t*)self; var e = (byte**)(v->dict->map.table + v->cur++);
        return v->cur > v->dict->map.used ? MP_OBJ_STOP_ITERATION : v->kind < 2 ? e[v->kind] : mp_obj_new_tuple(data, 2, e);
    }
    static void dict_view_print(GlobalData* data, mp_print_t* pr, byte* self, int kind)
    {
        var k = ((mp_obj_dict_view_t*)self)->kind; mp_printf(data, pr, cstr("%q("u8), k == 0 ? MP_QSTR_dict_keys : k == 1 ? MP_QSTR_dict_values : MP_QSTR_dict_items);
        // The contents print through a list built from the view, giving for example
        // dict_keys(['a']).
        mp_obj_print_helper(data, pr, mp_call_function_1(data, (byte*)&data->objlist.mp_type_list, self), PRINT_REPR); mp_print_str(data, pr, cstr(")"u8));
    }
    static byte* dict_view_unary_op(GlobalData* data, int op, byte* self) => dict_unary_op(data, op, (byte*)((mp_obj_dict_view_t*)self)->dict);
    static void dict_print(GlobalData* data, mp_print_t* pr, byte* self, int kind)
    {
        var m = &((mp_obj_dict_t*)self)->map;
        // JSON printing is passed on to keys and values; every other kind prints them as repr.
        if (kind != PRINT_JSON) kind = PRINT_REPR;
        for (var e = m->table; e < m->table + m->used; e++)
        {
            mp_print_str(data, pr, cstr(e > m->table ? ", "u8 : "{"u8));
            mp_obj_print_helper(data, pr, e->key, kind); mp_print_str(data, pr, cstr(": "u8)); mp_obj_print_helper(data, pr, e->value, kind);
        }
        mp_print_str(data, pr, cstr(m->used == 0 ? "{}"u8 : "}"u8));
    }
    /// Truth falls back to the length.
    static byte* dict_unary_op(GlobalData* data, int op, byte* self) =>
        op == MP_UNARY_OP_LEN ? MP_OBJ_NEW_SMALL_INT(mp_obj_dict_len(data, self)) : op == MP_UNARY_OP_HASH ? raise_for_type(data, "unhashable type: '%s'"u8, self) : null;
    static byte* dict_binary_op(GlobalData* data, int op, byte* lhs, byte* rhs)
    {
        var m = &((mp_obj_dict_t*)lhs)->map;
        if (op == MP_BINARY_OP_CONTAINS) return mp_obj_new_bool(data, mp_map_lookup(data, m, rhs, MP_MAP_LOOKUP) != null);
        if (op != MP_BINARY_OP_EQUAL) return null;
        // Equal dicts have the same length, and each key here maps to an equal value in the other;
        // order does not matter.
        bool eq = dotnet_obj_is_dict(data, rhs) != 0 && mp_obj_dict_len(data, rhs) == m->used;
        for (mp_map_elem_t* e = m->table, f; eq && e < m->table + m->used; e++)
            eq = (f = mp_map_lookup(data, &((mp_obj_dict_t*)rhs)->map, e->key, MP_MAP_LOOKUP)) != null && mp_obj_equal(data, f->value, e->value) != 0;
        return mp_obj_new_bool(data, eq);
    }
    static byte* dict_subscr(GlobalData* data, byte* self, byte* ix, byte* value)
    {
        // MP_OBJ_SENTINEL as value means load; null means delete, raising KeyError if the key is
        // missing; anything else is stored.
        if (value == MP_OBJ_SENTINEL) return mp_obj_dict_get(data, self, ix);
        if (value == null) mp_obj_dict_delete(data, self, ix); else mp_obj_dict_store(data, self, ix, value);
        return mp_const_none(data);
    }
    /// The operator methods work on the native object below an instance, which holds the overrides.
    static byte* op_native(byte* o) => is_instance(o) ? subobj(o) : o;
    static byte* op_getitem(GlobalData* data, byte* self, byte* key) => mp_obj_subscr(data, op_native(self), key, MP_OBJ_SENTINEL);
    static byte* op_setitem(GlobalData* data, byte* self, byte* key, byte* value) { mp_obj_subscr(data, op_native(self), key, value); return mp_const_none(data); }
    static byte* op_delitem(GlobalData* data, byte* self, byte* key) => op_setitem(data, self, key, null);
    static byte* op_contains(GlobalData* data, byte* self, byte* key) => mp_binary_op(data, MP_BINARY_OP_CONTAINS, op_native(self), key);
    static void init_dict(GlobalData* data)
    {
        var d = &data->objdict; var t = mp_init_type(data, &d->mp_type_dict, MP_QSTR_dict);
        t->print = &dict_print; t->unary_op = &dict_unary_op; t->binary_op = &dict_binary_op; t->getiter = &dict_getiter; t->make_new = &dict_make_new; t->subscr = &dict_subscr;
        // Names, codes and functions line up by position, eleven of each. update takes keyword
        // arguments, so its pointer is cast to the keyword-free type.
        init_locals(data, t, &d->dict_locals_dict, d->dict_locals_table, d->dict_methods, "clear copy get items keys values pop popitem setdefault update fromkeys",
            [0x11, 0x11, 0x32, 0x11, 0x11, 0x11, 0x32, 0x11, 0x32, 0x121, 0x32], [&dict_clear, &dict_copy, &dict_get, &dict_items, &dict_keys, &dict_values, &dict_pop, &dict_popitem,
            &dict_setdefault, (delegate*<GlobalData*, long, byte**, byte*>)(delegate*<GlobalData*, long, byte**, mp_map_t*, byte*>)&dict_update, &dict_fromkeys]);
        // fromkeys becomes a classmethod wrapper.
        d->dict_fromkeys_obj = new _mp_obj_fun_builtin_fixed_t { type = &data->objtype.mp_type_classmethod, fun = d->dict_methods + 30 };
        // Table entries take two words, key then value, so word 21 is the value of entry 10,
        // fromkeys. The four operator methods then fill entries 11 to 14.
        d->dict_locals_table[21] = (long)&d->dict_fromkeys_obj; var op = &data->opmethods; var e = (_mp_rom_map_elem_t*)d->dict_locals_table + 11;
        e[0] = entry(MP_QSTR___getitem__, fun2(data, &op->mp_op_getitem_obj, &op_getitem)); e[2] = entry(MP_QSTR___delitem__, fun2(data, &op->mp_op_delitem_obj, &op_delitem));
        e[1] = entry(MP_QSTR___setitem__, fun_fixed(data, &op->mp_op_setitem_obj, 3, (delegate*<GlobalData*, byte*, byte*, byte*, byte*>)&op_setitem));
        // The length is set to 15 so lookups include the four operator entries.
        e[3] = entry(MP_QSTR___contains__, fun2(data, &op->mp_op_contains_obj, &op_contains)); d->dict_locals_dict.map.alloc = d->dict_locals_dict.map.used = 15;
        // Views print, report their length through the dict, and iterate via dict_getiter, which
        // copies the view into an iterator.
        t = mp_init_type(data, &d->mp_type_dict_view, MP_QSTR_dict_view); t->print = &dict_view_print; t->unary_op = &dict_view_unary_op; t->getiter = &dict_getiter;
        t = mp_init_type(data, &d->mp_type_dict_view_it, MP_QSTR_iterator); t->getiter = &mp_identity_getiter; t->iternext = &dict_view_iternext;
    }
}
