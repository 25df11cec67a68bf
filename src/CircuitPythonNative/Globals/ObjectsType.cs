/*
 * Implements run-time Python classes and the built-in type, object, staticmethod, classmethod,
 * super, bound_method and property types. mp_obj_new_type builds a class whose hooks for printing,
 * operators, attributes, subscripting, iteration and calls route into special-method lookup
 * through class_lookup. class_lookup searches the class dict and then its bases depth-first. An
 * instance keeps its own attribute map and, when it inherits a non-class base other than object, a
 * native sub-object built by that base's make_new. Most hooks fall back to that sub-object when no
 * special method answers. init_type must run before any of these types is used.
 */
namespace CircuitPythonNative;
/// <summary>
/// members holds per-instance attributes and subobj the native base object built by make_native;
/// the fallbacks below treat a null subobj as having none.
/// </summary>
public unsafe struct mp_obj_instance_t { public _mp_obj_type_t* type; public mp_map_t members; public byte* subobj; }
/// Also a bound method (fun = the method, obj = its self).
public unsafe struct mp_obj_static_class_method_t { public _mp_obj_type_t* type; public byte* fun, obj; }
public static unsafe partial class Globals
{
    /// Special method names by unary operator, then from 9 on by binary operator ("-": none).
    static readonly long[] unary_op_method_name = Array.ConvertAll(("pos neg invert - bool len hash abs int lt gt eq le ge ne - - - - - - - - - - iadd isub imul - - - - - or xor and lshift rshift "
        + "add sub mul - floordiv truediv mod pow - contains").Split(' '), n => n == "-" ? 0 : (long)typeof(Globals).GetField($"MP_QSTR___{n}__").GetValue(null)), binary_op_method_name = unary_op_method_name[9..];
    static void init_type(GlobalData* data)
    {
        var t = &data->objtype;
        var y = mp_init_type(data, &t->mp_type_type, MP_QSTR_type);
        y->print = &type_print; y->make_new = &type_make_new; y->call = &type_call; y->attr = &type_attr;
        y = mp_init_type(data, &t->mp_type_object, MP_QSTR_object);
        y->make_new = &object_make_new; y->print = &instance_print;
        // object has a single method, __init__, whose function object lives at
        // object___init___obj. Instance construction and super() compare against that address.
        t->object_locals_dict_table = entry(MP_QSTR___init__, fun_var(data, &t->object___init___obj, 1, 255, (delegate*<GlobalData*, long, byte**, mp_map_t*, byte*>)&object___init__, 1));
        y->locals_dict = mp_init_fixed_dict(data, &t->object_locals_dict, &t->object_locals_dict_table, 1);
        // staticmethod and classmethod share wrapper_make_new, which stores the wrapped function
        // in both fun and obj.
        mp_init_type(data, &t->mp_type_staticmethod, MP_QSTR_staticmethod)->make_new = mp_init_type(data, &t->mp_type_classmethod, MP_QSTR_classmethod)->make_new = &wrapper_make_new;
        y = mp_init_type(data, &t->mp_type_super, MP_QSTR_super);
        y->make_new = &wrapper_make_new; y->attr = &super_attr;
        mp_init_type(data, &t->mp_type_bound_meth, MP_QSTR_bound_method)->call = &bound_meth_call;
        var p = &data->objproperty;
        mp_init_type(data, &p->mp_type_property, MP_QSTR_property)->make_new = &property_make_new;
        var q = stackalloc long[] { MP_QSTR_getter, MP_QSTR_setter, MP_QSTR_deleter };
        var f = stackalloc delegate*<GlobalData*, byte*, byte*, byte*>[] { &property_getter, &property_setter, &property_deleter };
        // The four allowed property arguments use qstrs MP_QSTR_fget, MP_QSTR_fget + 1 and so on,
        // all defaulting to None, so the loop relies on those names having consecutive qstr ids.
        for (var i = 0; i < 4; i++) ((_mp_arg_t*)&p->property_make_new_allowed_args)[i] = new _mp_arg_t { qst = (ushort)(MP_QSTR_fget + i), flags = MP_ARG_OBJ, defval = mp_const_none(data) };
        // The getter, setter and deleter function objects sit consecutively from
        // property_getter_obj and become the property's three methods.
        for (var i = 0; i < 3; i++) (&p->property_locals_dict_table)[i] = entry(q[i], fun2(data, &p->property_getter_obj + i, f[i]));
        p->mp_type_property.locals_dict = mp_init_fixed_dict(data, &p->property_locals_dict, &p->property_locals_dict_table, 3);
    }
    /// <summary>
    /// A type counts as a user class exactly when its make_new is mp_obj_instance_make_new, which
    /// mp_obj_new_type installs.
    /// </summary>
    static bool is_class(_mp_obj_type_t* t) => t->make_new == (delegate*<GlobalData*, _mp_obj_type_t*, long, byte**, mp_map_t*, byte*>)&mp_obj_instance_make_new;
    static bool is_instance(byte* o) => mp_obj_is_obj(o) && is_class(((mp_obj_base_t*)o)->type);
    static bool is_tuple(GlobalData* data, void* o) => mp_obj_is_type((byte*)o, &data->objtuple.mp_type_tuple);
    /// <summary>
    /// parent is null for no bases, a type for one base, or a tuple of types for several; n_bases
    /// and base_at read all three forms.
    /// </summary>
    static long n_bases(GlobalData* data, _mp_obj_type_t* t) => is_tuple(data, t->parent) ? ((mp_obj_tuple_t*)t->parent)->len : t->parent == null ? 0 : 1;
    static _mp_obj_type_t* base_at(GlobalData* data, _mp_obj_type_t* t, long i) => (_mp_obj_type_t*)(is_tuple(data, t->parent) ? (&((mp_obj_tuple_t*)t->parent)->items)[i] : t->parent);
    static byte* class_lookup(GlobalData* data, _mp_obj_type_t* t, long attr, _mp_obj_type_t** fi = null, int skip = 0)
    {
        // Searches t's own dict, then each base in order recursively, and returns the first hit,
        // so lookup is depth-first and left to right. If fi is given, it receives the type whose
        // dict held the member. skip = 1 leaves out t's own dict for super(), and only at the top
        // level, since it is not passed down.
        var m = skip > 0 || t->locals_dict == null ? null : map_value(data, &t->locals_dict->map, attr);
        if (m != null && fi != null) *fi = t;
        for (long i = 0; m == null && i < n_bases(data, t); i++) m = class_lookup(data, base_at(data, t, i), attr, fi);
        return m;
    }
    static byte* instance_lookup(GlobalData* data, byte* o, long attr) => class_lookup(data, ((mp_obj_base_t*)o)->type, attr);
    static _mp_obj_type_t* native_base(GlobalData* data, _mp_obj_type_t* t)
    {
        // A non-class type is its own native base, except object, which counts as none. For a
        // class, the first native base found depth-first wins; e.g. class A(B, list), with B a
        // plain class, gives list.
        if (!is_class(t)) return t == &data->objtype.mp_type_object ? null : t;
        _mp_obj_type_t* f = null;
        for (long i = 0; f == null && i < n_bases(data, t); i++) f = native_base(data, base_at(data, t, i));
        return f;
    }
    static byte* subobj(byte* o) => ((mp_obj_instance_t*)o)->subobj;
    /// <summary>
    /// When the member was found in a native type rather than in a user class or object, it is
    /// bound to op_native(o) instead of the instance itself.
    /// </summary>
    static byte* self_for(GlobalData* data, byte* o, _mp_obj_type_t* fi) => !is_class(fi) && fi != &data->objtype.mp_type_object ? op_native(o) : o;
    static _mp_obj_type_t* make_native(GlobalData* data, byte* o, long n, byte** args, mp_map_t* kw)
    {
        // Runs the native base's make_new with the same arguments the class was called with; the
        // result replaces any earlier sub-object.
        var nb = native_base(data, ((mp_obj_base_t*)o)->type);
        if (nb != null) ((mp_obj_instance_t*)o)->subobj = nb->make_new(data, nb, n, args, kw);
        return nb;
    }
    public static byte* mp_obj_instance_make_new(GlobalData* data, _mp_obj_type_t* self, long n, byte** args, mp_map_t* kw)
    {
        var o = m_new_obj<mp_obj_instance_t>(data);
        o->type = self; mp_map_init(data, &o->members, 0);
        // The native sub-object is built before __init__ runs, so __init__ can already reach
        // native methods through the fallbacks.
        var nb = make_native(data, (byte*)o, n, args, kw);
        var init = instance_lookup(data, (byte*)o, MP_QSTR___init__);
        // A user __init__ is called with the instance prepended and its return value is ignored.
        // With only object.__init__ and no native base, any argument fails the zero-argument
        // check, e.g. A(1) for a class without __init__. With a native base, the arguments were
        // already handed to its make_new.
        if (init != null && init != &data->objtype.object___init___obj) mp_call_method_self_n_kw(data, init, (byte*)o, n, kw == null ? 0 : kw->used, args);
        else if (nb == null) mp_arg_check_num(data, n, kw, 0, 0, 0);
        return (byte*)o;
    }
    /// <summary>
    /// Reached through super().__init__(...), since super_attr falls back to it. On an instance it
    /// rebuilds the native sub-object from the arguments after self, so a subclass of a native type
    /// can pass its own constructor arguments.
    /// </summary>
    static byte* object___init__(GlobalData* data, long n, byte** args, mp_map_t* kw) { if (is_instance(args[0])) make_native(data, args[0], n - 1, args + 1, kw); return mp_const_none(data); }
    static byte* object_make_new(GlobalData* data, _mp_obj_type_t* t, long n, byte** args, mp_map_t* kw) { mp_arg_check_num(data, n, kw, 0, 0, 0); return new_object(data, new mp_obj_base_t { type = t }); }
    static byte* call_special(GlobalData* data, byte* o, long attr, long n = 0, byte* a1 = null, byte* a2 = null)
    {
        // Looks the method up on the instance's class and calls it as a plain function, with o
        // first and n more arguments (at most two). It returns null when the class lacks the
        // method, and callers read that as "not defined".
        var m = instance_lookup(data, o, attr); var a = stackalloc byte*[] { o, a1, a2 };
        return m == null ? null : mp_call_function_n_kw(data, m, n + 1, 0, a);
    }
    static void instance_print(GlobalData* data, mp_print_t* print, byte* o, int kind)
    {
        // str() prefers __str__ and falls back to __repr__; repr() uses only __repr__. Whatever
        // the method returns is printed as str.
        var r = kind == PRINT_STR ? call_special(data, o, MP_QSTR___str__) : null;
        if (r == null) r = call_special(data, o, MP_QSTR___repr__);
        if (r != null) mp_obj_print_helper(data, print, r, PRINT_STR);
        else if (is_instance(o) && subobj(o) != null)
            if (mp_obj_is_native_exception_instance(data, subobj(o)) != 0) exception_print(data, print, subobj(o), kind, ((mp_obj_base_t*)o)->type->name); else mp_obj_print_helper(data, print, subobj(o), kind);
        else mp_printf(data, print, cstr("<%s object at %p>"u8), type_name(data, o), (IntPtr)o);
    }
    static byte* instance_unary_op(GlobalData* data, int op, byte* o)
    {
        var r = call_special(data, o, unary_op_method_name[op]);
        // bool falls back to __len__, and either result is reduced to a bool by truth value, e.g.
        // __len__ returning 0 gives False. With neither method, the operator goes to the native
        // sub-object; failing that, null is returned.
        if (r == null && op == MP_UNARY_OP_BOOL) r = call_special(data, o, MP_QSTR___len__);
        return r == null && subobj(o) != null ? mp_unary_op(data, op, subobj(o)) : op == MP_UNARY_OP_BOOL && r != null ? mp_obj_new_bool(data, mp_obj_is_true(data, r) != 0) : r;
    }
    static byte* instance_binary_op(GlobalData* data, int op, byte* lhs, byte* rhs)
    {
        var r = call_special(data, lhs, binary_op_method_name[op], 1, rhs);
        // Only the left operand's method is tried. An in-place operator without its own method
        // retries as the plain operator via MP_BINARY_OP_INPLACE_OFFSET, e.g. += falls back to
        // __add__. After that, the native sub-object gets the operation.
        return r != null ? r : op >= MP_BINARY_OP_INPLACE_OR && op <= MP_BINARY_OP_INPLACE_POWER ? instance_binary_op(data, op + MP_BINARY_OP_INPLACE_OFFSET, lhs, rhs)
            : subobj(lhs) != null ? mp_binary_op(data, op, subobj(lhs), rhs) : null;
    }
    static void instance_attr(GlobalData* data, byte* o, long attr, byte** d)
    {
        // d[0] null means load. Otherwise it is a store with d[1] as the value, or a delete when
        // d[1] is null.
        var s = (mp_obj_instance_t*)o; _mp_obj_type_t* fi;
        var m = class_lookup(data, s->type, attr, &fi);
        // Properties are checked before the instance's own members, so they take precedence for
        // load, store and delete.
        if (m != null && mp_obj_is_type(m, &data->objproperty.mp_type_property))
        {
            // The slot is 0 (getter) for a load, 1 (setter) for a store and 2 (deleter) for a
            // delete; an empty (None) slot raises.
            var f = mp_obj_property_get(data, m)[d[0] == null ? 0 : d[1] == null ? 2 : 1];
            if (f == mp_const_none(data)) mp_raise_AttributeError(data, MP_ERROR_TEXT(data, "can't set attribute"u8));
            // A getter's result goes into d[0]; after a setter or deleter, d[0] is set to null.
            var r = d[1] == null ? mp_call_function_1(data, f, o) : mp_call_function_2(data, f, o, d[1]); d[0] = d[0] == null ? r : null;
        }
        else if (d[0] != null) map_attr_store(data, &s->members, attr, d);
        else if ((d[0] = map_value(data, &s->members, attr)) != null) { }
        else if (m != null) mp_convert_member_lookup(data, self_for(data, o, fi), s->type, m, d);
        else if (attr != MP_QSTR___getattr__ && (m = instance_lookup(data, o, MP_QSTR___getattr__)) != null) d[0] = mp_call_function_2(data, m, o, MP_OBJ_NEW_QSTR(attr));
        else if (s->subobj != null) mp_load_method_maybe(data, s->subobj, attr, d);
    }
    static byte* instance_subscr(GlobalData* data, byte* o, byte* index, byte* value)
    {
        // MP_OBJ_SENTINEL as value means load, null means delete and anything else means store.
        // __getitem__ and __delitem__ get the index; __setitem__ gets the index and the value.
        var g = value == MP_OBJ_SENTINEL; var r = call_special(data, o, g ? MP_QSTR___getitem__ : value == null ? MP_QSTR___delitem__ : MP_QSTR___setitem__, g || value == null ? 1 : 2, index, value);
        return r == null && subobj(o) != null ? mp_obj_subscr(data, subobj(o), index, value) : r;
    }
    static byte* instance_getiter(GlobalData* data, byte* o, mp_obj_iter_buf_t* buf)
    {
        var r = call_special(data, o, MP_QSTR___iter__);
        var m = stackalloc byte*[] { instance_lookup(data, o, MP_QSTR___getitem__), o };
        // Without __iter__, a __getitem__ method yields a getitem iterator built from the [method,
        // self] pair; failing that, the native sub-object's iterator is used, and null means not
        // iterable.
        return r != null ? r : m[0] != null ? mp_obj_new_getitem_iter(data, m, buf) : subobj(o) != null ? mp_getiter(data, subobj(o), buf) : null;
    }
    static byte* instance_iternext(GlobalData* data, byte* o)
    {
        var m = instance_lookup(data, o, MP_QSTR___next__);
        if (m == null) return subobj(o) != null ? mp_iternext(data, subobj(o)) : not_iterator(data, o);
        nlr_buf_t nlr = default;
        // nlr_pop runs only when __next__ returns normally. A raised StopIteration becomes the
        // MP_OBJ_STOP_ITERATION sentinel, and any other exception is raised again.
        try { nlr_push_tail(data, &nlr); var r = mp_call_function_1(data, m, o); nlr_pop(data); return r; }
        catch (LongjmpException) { return is_exc(data, nlr.ret_val, &data->objexcept.mp_type_StopIteration) ? MP_OBJ_STOP_ITERATION : nlr_raise(data, nlr.ret_val); }
    }
    public static byte mp_obj_instance_is_callable(GlobalData* data, byte* self_in) => (byte)(instance_lookup(data, self_in, MP_QSTR___call__) != null ? 1 : 0);
    public static byte* mp_obj_instance_call(GlobalData* data, byte* self_in, long n_args, long n_kw, byte** args)
    {
        var m = instance_lookup(data, self_in, MP_QSTR___call__);
        // Calling an instance goes only through __call__ with the instance prepended; this hook
        // has no native fallback.
        return m == null ? not_callable(data, self_in) : mp_call_method_self_n_kw(data, m, self_in, n_args, n_kw, args);
    }
    public static byte* mp_obj_new_type(GlobalData* data, long name, byte* bases_tuple, byte* locals_dict)
    {
        var b = (mp_obj_tuple_t*)bases_tuple;
        // Each base must be a type with make_new, so types that cannot be instantiated are refused
        // as bases.
        for (var p = &b->items; p < &b->items + b->len; p++)
            if (!mp_obj_is_type(*p, &data->objtype.mp_type_type) || ((_mp_obj_type_t*)*p)->make_new == null) raise_for_type(data, "type '%s' isn't an acceptable base type"u8, *p);
        // parent holds object for no bases, the single base for one, and the bases tuple for more,
        // matching what n_bases and base_at expect.
        return new_object(data, new _mp_obj_type_t { type = &data->objtype.mp_type_type, name = (ushort)name, make_new = &mp_obj_instance_make_new, print = &instance_print,
            call = &mp_obj_instance_call, unary_op = &instance_unary_op, binary_op = &instance_binary_op, attr = &instance_attr, subscr = &instance_subscr, getiter = &instance_getiter,
            iternext = &instance_iternext, parent = b->len == 0 ? &data->objtype.mp_type_object : b->len == 1 ? b->items : b, locals_dict = (mp_obj_dict_t*)locals_dict });
    }
    static void type_print(GlobalData* data, mp_print_t* print, byte* o, int kind) => mp_printf(data, print, cstr("<class '%q'>"u8), (long)((_mp_obj_type_t*)o)->name);
    static byte* type_make_new(GlobalData* data, _mp_obj_type_t* t, long n, byte** args, mp_map_t* kw)
    {
        // type(x) returns x's type; otherwise exactly three arguments (name, bases, dict) create a
        // new class.
        if (n == 1) return (byte*)mp_obj_get_type(data, args[0]);
        mp_arg_check_num(data, n, kw, 3, 3, 0);
        return mp_obj_new_type(data, mp_obj_str_get_qstr(data, args[0]), args[1], args[2]);
    }
    static byte* type_call(GlobalData* data, byte* o, long n, long n_kw, byte** args)
    {
        var t = (_mp_obj_type_t*)o;
        if (t->make_new == null) type_error(data, "cannot create '%q' instances"u8, (long)t->name);
        // The n_kw key/value pairs follow the n positional arguments in args and are wrapped as a
        // fixed map for make_new.
        mp_map_t kw; mp_map_init_fixed_table(data, &kw, n_kw, args + n);
        return t->make_new(data, t, n, args, &kw);
    }
    static void type_attr(GlobalData* data, byte* o, long attr, byte** d)
    {
        var t = (_mp_obj_type_t*)o; byte* m;
        // Stores go into the class dict only for user classes; for native types nothing is stored.
        // Loads bind with a null self, and __name__ answers only when no member of that name
        // exists.
        if (d[0] != null) { if (is_class(t)) map_attr_store(data, &t->locals_dict->map, attr, d); }
        else if ((m = class_lookup(data, t, attr)) != null) mp_convert_member_lookup(data, null, t, m, d);
        else if (attr == MP_QSTR___name__) d[0] = MP_OBJ_NEW_QSTR(t->name);
    }
    static byte* wrapper_make_new(GlobalData* data, _mp_obj_type_t* t, long n, byte** args, mp_map_t* kw)
    {
        // staticmethod and classmethod take one argument, kept in both fun and obj; super takes
        // two, with the type in fun and the object in obj.
        var s = t == &data->objtype.mp_type_super ? 1 : 0; mp_arg_check_num(data, n, kw, 1 + s, 1 + s, 0);
        return new_object(data, new mp_obj_static_class_method_t { type = t, fun = args[0], obj = args[s] });
    }
    static void super_attr(GlobalData* data, byte* o, long attr, byte** d)
    {
        var s = (mp_obj_static_class_method_t*)o; var fi = &data->objtype.mp_type_object;
        if (d[0] != null) return;
        // skip = 1 starts the search at the bases of the type given to super. fi reports which
        // class held the member and stays object when nothing is found.
        var m = class_lookup(data, (_mp_obj_type_t*)s->fun, attr, &fi, 1);
        // super().__init__ always resolves, falling back to object.__init__, which rebuilds a
        // native sub-object.
        if (m == null && attr == MP_QSTR___init__) m = (byte*)&data->objtype.object___init___obj;
        // When obj is itself a type, that type is used for binding; otherwise obj's type is used.
        if (m != null) mp_convert_member_lookup(data, self_for(data, s->obj, fi), mp_obj_is_type(s->obj, &data->objtype.mp_type_type) ? (_mp_obj_type_t*)s->obj : mp_obj_get_type(data, s->obj), m, d);
    }
    public static void mp_load_super_method(GlobalData* data, long attr, byte** dest)
    { var s = new mp_obj_static_class_method_t { type = &data->objtype.mp_type_super, fun = dest[0], obj = dest[1] }; mp_load_method(data, (byte*)&s, attr, dest); }
    public static byte mp_obj_is_subclass_fast(GlobalData* data, byte* @object, byte* classinfo)
    {
        var t = (_mp_obj_type_t*)@object;
        // Every type counts as a subclass of itself and of object. Otherwise each base is checked
        // recursively, e.g. C(B) with B(A) is a subclass of A.
        if (@object == classinfo || classinfo == &data->objtype.mp_type_object) return 1;
        for (long i = 0; i < n_bases(data, t); i++) if (mp_obj_is_subclass_fast(data, (byte*)base_at(data, t, i), classinfo) != 0) return 1;
        return 0;
    }
    public static byte* mp_instance_cast_to_native_base(GlobalData* data, byte* self_in, byte* native_type)
    {
        var t = mp_obj_get_type(data, self_in);
        // Returns self for the exact native type, the native sub-object for a user class derived
        // from it, and null otherwise.
        return t == native_type ? self_in : is_class(t) && mp_obj_is_subclass_fast(data, (byte*)t, native_type) != 0 ? subobj(self_in) : null;
    }
    public static void mp_obj_assert_native_inited(GlobalData* data, byte* native_object) { if (native_object == null) mp_raise_AttributeError(data, MP_ERROR_TEXT(data, "call super().__init__() first"u8)); }
    static byte* property_make_new(GlobalData* data, _mp_obj_type_t* t, long n, byte** args, mp_map_t* kw)
    {
        // v[0] holds the type and v[1..4] the four parsed arguments; the five slots are then read
        // as an mp_obj_property_t, so its fields after type must follow the allowed-argument
        // order.
        var v = stackalloc byte*[5]; v[0] = (byte*)t; mp_arg_parse_all(data, n, args, kw, 4, (_mp_arg_t*)&data->objproperty.property_make_new_allowed_args, (mp_arg_val_t*)v + 1);
        return new_object(data, *(mp_obj_property_t*)v);
    }
    static byte* property_with(GlobalData* data, byte* p, int i, byte* f) { var o = *(mp_obj_property_t*)p; (&o.getter)[i] = f; return new_object(data, o); }
    static byte* property_getter(GlobalData* data, byte* p, byte* f) => property_with(data, p, 0, f);
    static byte* property_setter(GlobalData* data, byte* p, byte* f) => property_with(data, p, 1, f);
    static byte* property_deleter(GlobalData* data, byte* p, byte* f) => property_with(data, p, 2, f);
    /// <summary>
    /// Points at the getter slot; indexes 1 and 2 reach the setter and deleter, as instance_attr
    /// uses them.
    /// </summary>
    public static byte** mp_obj_property_get(GlobalData* data, byte* self_in) => &((mp_obj_property_t*)self_in)->getter;
    public static byte* mp_obj_new_bound_meth(GlobalData* data, byte* meth, byte* self) =>
        new_object(data, new mp_obj_static_class_method_t { type = &data->objtype.mp_type_bound_meth, fun = meth, obj = self });
    static byte* new_object<T>(GlobalData* data, T value) where T : unmanaged { var o = m_new_obj<T>(data); *o = value; return (byte*)o; }
    public static byte* mp_call_method_self_n_kw(GlobalData* data, byte* meth, byte* self, long n_args, long n_kw, byte** args)
    {
        // The buffer holds self, then the n_args positional values, then n_kw key/value pairs;
        // e.g. 2 positional and 1 keyword give k = 4 and a 5-slot array. The copy size assumes
        // 8-byte pointers.
        long k = n_args + 2 * n_kw; var a = stackalloc byte*[(int)k + 1];
        a[0] = self; Buffer.MemoryCopy(args, a + 1, k * 8, k * 8);
        return mp_call_function_n_kw(data, meth, n_args + 1, n_kw, a);
    }
    static byte* bound_meth_call(GlobalData* data, byte* o, long n, long n_kw, byte** args) { var b = (mp_obj_static_class_method_t*)o; return mp_call_method_self_n_kw(data, b->fun, b->obj, n, n_kw, args); }
}
