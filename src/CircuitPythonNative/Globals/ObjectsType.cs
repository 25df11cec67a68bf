using System;
namespace CircuitPythonNative;
/// subobj: the object of the built-in base, or null.
public unsafe struct mp_obj_instance_t { public _mp_obj_type_t* type; public mp_map_t members; public byte* subobj; }
public unsafe struct mp_obj_bound_meth_t { public _mp_obj_type_t* type; public byte* meth, self; }
/// staticmethod/classmethod: fun; super: fun = the class, obj.
public unsafe struct mp_obj_static_class_method_t { public _mp_obj_type_t* type; public byte* fun, obj; }
/// A class: make_new == mp_obj_instance_make_new, its own dict, parent: a base or a tuple of bases. Attr slots: load with dest[0]
/// null (fill dest[0], dest[1] = self for a method); store {MP_OBJ_SENTINEL, value}, delete {MP_OBJ_SENTINEL, null}: success sets dest[0] null.
public static unsafe partial class Globals
{
    static readonly long[] unary_op_method_name = { MP_QSTR___pos__, MP_QSTR___neg__, MP_QSTR___invert__, 0, MP_QSTR___bool__, MP_QSTR___len__, MP_QSTR___hash__,
        MP_QSTR___abs__, MP_QSTR___int__ }, binary_op_method_name = { MP_QSTR___lt__, MP_QSTR___gt__, MP_QSTR___eq__, MP_QSTR___le__, MP_QSTR___ge__,
        MP_QSTR___ne__, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, MP_QSTR___iadd__, MP_QSTR___isub__, MP_QSTR___imul__, 0, 0, 0, 0, 0, MP_QSTR___or__, MP_QSTR___xor__,
        MP_QSTR___and__, MP_QSTR___lshift__, MP_QSTR___rshift__, MP_QSTR___add__, MP_QSTR___sub__, MP_QSTR___mul__, 0, MP_QSTR___floordiv__,
        MP_QSTR___truediv__, MP_QSTR___mod__, MP_QSTR___pow__, 0, MP_QSTR___contains__ };
    static void init_type(GlobalData* data)
    {
        var t = &data->objtype;
        var type = mp_init_type(data, &t->mp_type_type, MP_QSTR_type);
        type->print = &type_print; type->make_new = &type_make_new; type->call = &type_call; type->attr = &type_attr;
        type = mp_init_type(data, &t->mp_type_object, MP_QSTR_object);
        type->make_new = &object_make_new; type->print = &instance_print;
        t->object_locals_dict_table = entry(MP_QSTR___init__, fun_var(data, &t->object___init___obj, 1, 255, (delegate*<GlobalData*, long, byte**, mp_map_t*, byte*>)&object___init__, 1));
        type->locals_dict = mp_init_fixed_dict(data, &t->object_locals_dict, &t->object_locals_dict_table, 1);
        mp_init_type(data, &t->mp_type_staticmethod, MP_QSTR_staticmethod)->make_new = &wrapper_make_new;
        mp_init_type(data, &t->mp_type_classmethod, MP_QSTR_classmethod)->make_new = &wrapper_make_new;
        type = mp_init_type(data, &t->mp_type_super, MP_QSTR_super);
        type->make_new = &wrapper_make_new; type->attr = &super_attr;
        mp_init_type(data, &t->mp_type_bound_meth, MP_QSTR_bound_method)->call = &bound_meth_call;
        var p = &data->objproperty;
        mp_init_type(data, &p->mp_type_property, MP_QSTR_property)->make_new = &property_make_new;
        var names = stackalloc long[] { MP_QSTR_fget, MP_QSTR_fset, MP_QSTR_fdel, MP_QSTR_doc, MP_QSTR_getter, MP_QSTR_setter, MP_QSTR_deleter };
        for (var i = 0; i < 4; i++) ((_mp_arg_t*)&p->property_make_new_allowed_args)[i] = new _mp_arg_t { qst = (ushort)names[i], flags = MP_ARG_OBJ, defval = mp_const_none(data) };
        var funs = &p->property_getter_obj;
        funs[0].Struct1.FunctionPointer0 = &property_getter; funs[1].Struct1.FunctionPointer0 = &property_setter; funs[2].Struct1.FunctionPointer0 = &property_deleter;
        for (var i = 0; i < 3; i++)
        {
            funs[i].Struct0.StructPointer0 = &data->objfun.mp_type_fun_builtin_2;
            (&p->property_locals_dict_table)[i] = entry(names[4 + i], &funs[i]);
        }
        p->mp_type_property.locals_dict = mp_init_fixed_dict(data, &p->property_locals_dict, &p->property_locals_dict_table, 3);
    }
    static bool is_class(_mp_obj_type_t* type) => type->make_new == (delegate*<GlobalData*, _mp_obj_type_t*, long, byte**, mp_map_t*, byte*>)&mp_obj_instance_make_new;
    static bool is_tuple(GlobalData* data, void* o) => mp_obj_is_type((byte*)o, &data->objtuple.mp_type_tuple);
    static long n_bases(GlobalData* data, _mp_obj_type_t* type) => is_tuple(data, type->parent) ? ((mp_obj_tuple_t*)type->parent)->len : type->parent == null ? 0 : 1;
    static _mp_obj_type_t* base_at(GlobalData* data, _mp_obj_type_t* type, long i) =>
        (_mp_obj_type_t*)(is_tuple(data, type->parent) ? (&((mp_obj_tuple_t*)type->parent)->items)[i] : type->parent);
    /// Depth first from the left.
    static byte* class_lookup(GlobalData* data, _mp_obj_type_t* type, long attr, _mp_obj_type_t** found_in)
    {
        var elem = type == null || type->locals_dict == null ? null : mp_map_lookup(data, &type->locals_dict->map, MP_OBJ_NEW_QSTR(attr), MP_MAP_LOOKUP);
        if (elem != null) { *found_in = type; return elem->value; }
        byte* member = null;
        for (long i = 0; type != null && member == null && i < n_bases(data, type); i++) member = class_lookup(data, base_at(data, type, i), attr, found_in);
        return member;
    }
    static byte* instance_lookup(GlobalData* data, byte* self_in, long attr)
    {
        _mp_obj_type_t* found_in;
        return attr == 0 ? null : class_lookup(data, ((mp_obj_base_t*)self_in)->type, attr, &found_in);
    }
    static _mp_obj_type_t* native_base(GlobalData* data, _mp_obj_type_t* type)
    {
        if (!is_class(type)) return type == &data->objtype.mp_type_object ? null : type;
        _mp_obj_type_t* found = null, native;
        for (long i = 0; i < n_bases(data, type); i++)
            if ((native = native_base(data, base_at(data, type, i))) != null && found != null && native != found) type_error(data, "multiple bases have instance lay-out conflict"u8);
            else if (native != null) found = native;
        return found;
    }
    static byte* subobj(byte* self_in) => ((mp_obj_instance_t*)self_in)->subobj;
    /// A built-in type's member binds to the built-in part of an instance.
    static byte* self_for(GlobalData* data, byte* self_in, _mp_obj_type_t* found_in) => !is_class(found_in) && found_in != &data->objtype.mp_type_object
        && mp_obj_is_obj(self_in) && is_class(((mp_obj_base_t*)self_in)->type) ? subobj(self_in) : self_in;
    /// The built-in part is made from the arguments, then __init__ runs with them.
    public static byte* mp_obj_instance_make_new(GlobalData* data, _mp_obj_type_t* self, long n_args, byte** args, mp_map_t* kw_args)
    {
        long n_kw = kw_args == null ? 0 : kw_args->used;
        var o = m_new_obj<mp_obj_instance_t>(data);
        o->type = self;
        mp_map_init(data, &o->members, 0);
        var native = native_base(data, self);
        if (native != null) o->subobj = native->make_new(data, native, n_args, args, kw_args);
        var init = instance_lookup(data, (byte*)o, MP_QSTR___init__);
        if (init == null || init == (byte*)&data->objtype.object___init___obj)
        {
            if (native == null) mp_arg_check_num(data, n_args, kw_args, 0, 0, 0);
            return (byte*)o;
        }
        var all = stackalloc byte*[(int)(n_args + 2 * n_kw + 1)];
        all[0] = (byte*)o;
        Buffer.MemoryCopy(args, all + 1, n_args * 8, n_args * 8);
        if (n_kw != 0) Buffer.MemoryCopy(kw_args->table, all + 1 + n_args, n_kw * 16, n_kw * 16);
        if (mp_call_function_n_kw(data, init, n_args + 1, n_kw, all) != mp_const_none(data)) type_error(data, "__init__() should return None"u8);
        return (byte*)o;
    }
    static byte* object___init__(GlobalData* data, long n_args, byte** args, mp_map_t* kw_args)
    {
        var native = mp_obj_is_obj(args[0]) && is_class(((mp_obj_base_t*)args[0])->type) ? native_base(data, ((mp_obj_base_t*)args[0])->type) : null;
        if (native != null) ((mp_obj_instance_t*)args[0])->subobj = native->make_new(data, native, n_args - 1, args + 1, kw_args);
        return mp_const_none(data);
    }
    static byte* object_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args)
    {
        mp_arg_check_num(data, n_args, kw_args, 0, 0, 0);
        var o = m_new_obj<mp_obj_base_t>(data);
        o->type = type;
        return (byte*)o;
    }
    static byte* call_special(GlobalData* data, byte* self_in, long attr, long n_args, byte* arg1, byte* arg2)
    {
        var member = instance_lookup(data, self_in, attr);
        var args = stackalloc byte*[] { arg1, arg2 };
        return member == null ? null : mp_call_method_self_n_kw(data, member, self_in, n_args, 0, args);
    }
    static void instance_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind)
    {
        var result = kind == PRINT_STR ? call_special(data, self_in, MP_QSTR___str__, 0, null, null) : null;
        if (result == null) result = call_special(data, self_in, MP_QSTR___repr__, 0, null, null);
        if (result != null) mp_obj_print_helper(data, print, result, PRINT_STR);
        else if (is_class(((mp_obj_base_t*)self_in)->type) && subobj(self_in) != null) mp_obj_print_helper(data, print, subobj(self_in), kind);
        else mp_printf(data, print, cstr("<%s object at %p>"u8), type_name(data, self_in), (IntPtr)self_in);
    }
    static byte* instance_unary_op(GlobalData* data, int op, byte* self_in)
    {
        var result = call_special(data, self_in, unary_op_method_name[op], 0, null, null);
        if (result == null && op == MP_UNARY_OP_BOOL) result = call_special(data, self_in, MP_QSTR___len__, 0, null, null);
        if (result == null && subobj(self_in) != null) return mp_unary_op(data, op, subobj(self_in));
        return op == MP_UNARY_OP_BOOL && result != null ? mp_obj_new_bool(data, mp_obj_is_true(data, result) != 0) : result;
    }
    static byte* instance_binary_op(GlobalData* data, int op, byte* lhs, byte* rhs)
    {
        var result = call_special(data, lhs, binary_op_method_name[op], 1, rhs, null);
        if (result == null && op >= MP_BINARY_OP_INPLACE_OR && op <= MP_BINARY_OP_INPLACE_POWER) return instance_binary_op(data, op + MP_BINARY_OP_INPLACE_OFFSET, lhs, rhs);
        return result == null && subobj(lhs) != null ? mp_binary_op(data, op, subobj(lhs), rhs) : result;
    }
    static void instance_attr(GlobalData* data, byte* self_in, long attr, byte** dest)
    {
        var self = (mp_obj_instance_t*)self_in;
        _mp_obj_type_t* found_in;
        var member = class_lookup(data, self->type, attr, &found_in);
        if (member != null && mp_obj_is_type(member, &data->objproperty.mp_type_property))
        {
            var fun = mp_obj_property_get(data, member)[dest[0] == null ? 0 : dest[1] == null ? 2 : 1];
            if (fun == mp_const_none(data)) mp_raise_AttributeError(data, MP_ERROR_TEXT(data, "can't set attribute"u8));
            var args = stackalloc byte*[] { self_in, dest[1] };
            var result = mp_call_function_n_kw(data, fun, dest[1] == null ? 1 : 2, 0, args);
            dest[0] = dest[0] == null ? result : null;
        }
        else if (dest[0] != null) map_attr_store(data, &self->members, attr, dest);
        else if ((dest[0] = map_value(data, &self->members, attr)) != null) { }
        else if (member != null) mp_convert_member_lookup(data, self_for(data, self_in, found_in), self->type, member, dest);
        else if (attr != MP_QSTR___getattr__ && (member = instance_lookup(data, self_in, MP_QSTR___getattr__)) != null) dest[0] = mp_call_function_2(data, member, self_in, MP_OBJ_NEW_QSTR(attr));
        else if (self->subobj != null) mp_load_method_maybe(data, self->subobj, attr, dest);
    }
    static byte* instance_subscr(GlobalData* data, byte* self_in, byte* index, byte* value)
    {
        var result = call_special(data, self_in, value == MP_OBJ_SENTINEL ? MP_QSTR___getitem__ : value == null ? MP_QSTR___delitem__ : MP_QSTR___setitem__,
            value == MP_OBJ_SENTINEL || value == null ? 1 : 2, index, value);
        return result == null && subobj(self_in) != null ? mp_obj_subscr(data, subobj(self_in), index, value) : result;
    }
    static byte* instance_getiter(GlobalData* data, byte* self_in, mp_obj_iter_buf_t* iter_buf)
    {
        var result = call_special(data, self_in, MP_QSTR___iter__, 0, null, null);
        var method = stackalloc byte*[] { instance_lookup(data, self_in, MP_QSTR___getitem__), self_in };
        if (result == null && method[0] != null) return mp_obj_new_getitem_iter(data, method, iter_buf);
        return result == null && subobj(self_in) != null ? mp_getiter(data, subobj(self_in), iter_buf) : result;
    }
    static byte* instance_iternext(GlobalData* data, byte* self_in)
    {
        var member = instance_lookup(data, self_in, MP_QSTR___next__);
        if (member == null) return subobj(self_in) != null ? mp_iternext(data, subobj(self_in)) : type_error(data, "'%s' object isn't an iterator"u8, type_name(data, self_in));
        nlr_buf_t nlr = default;
        try { nlr_push_tail(data, &nlr); var result = mp_call_function_1(data, member, self_in); nlr_pop(data); return result; }
        catch (LongjmpException)
        {
            if (mp_obj_exception_match(data, nlr.ret_val, (byte*)&data->objexcept.mp_type_StopIteration) == 0) nlr_jump(data, nlr.ret_val);
            return MP_OBJ_STOP_ITERATION;
        }
    }
    public static byte mp_obj_instance_is_callable(GlobalData* data, byte* self_in) => (byte)(instance_lookup(data, self_in, MP_QSTR___call__) != null ? 1 : 0);
    public static byte* mp_obj_instance_call(GlobalData* data, byte* self_in, long n_args, long n_kw, byte** args)
    {
        var member = instance_lookup(data, self_in, MP_QSTR___call__);
        return member == null ? type_error(data, "'%s' object isn't callable"u8, type_name(data, self_in)) : mp_call_method_self_n_kw(data, member, self_in, n_args, n_kw, args);
    }
    public static byte* mp_obj_new_type(GlobalData* data, long name, byte* bases_tuple, byte* locals_dict)
    {
        var bases = (mp_obj_tuple_t*)bases_tuple;
        for (long i = 0; i < bases->len; i++)
            if (!mp_obj_is_type((&bases->items)[i], &data->objtype.mp_type_type) || ((_mp_obj_type_t*)(&bases->items)[i])->make_new == null)
                type_error(data, "type '%s' isn't an acceptable base type"u8, type_name(data, (&bases->items)[i]));
        var o = mp_init_type(data, m_new_obj<_mp_obj_type_t>(data), name);
        o->make_new = &mp_obj_instance_make_new; o->print = &instance_print; o->call = &mp_obj_instance_call; o->unary_op = &instance_unary_op;
        o->binary_op = &instance_binary_op; o->attr = &instance_attr; o->subscr = &instance_subscr; o->getiter = &instance_getiter; o->iternext = &instance_iternext;
        o->parent = bases->len == 0 ? &data->objtype.mp_type_object : bases->len == 1 ? bases->items : bases;
        o->locals_dict = (mp_obj_dict_t*)locals_dict;
        native_base(data, o);
        return (byte*)o;
    }
    static void type_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind) => mp_printf(data, print, cstr("<class '%q'>"u8), (long)((_mp_obj_type_t*)self_in)->name);
    static byte* type_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args)
    {
        if (n_args == 1) return (byte*)mp_obj_get_type(data, args[0]);
        mp_arg_check_num(data, n_args, kw_args, 3, 3, 0);
        return mp_obj_new_type(data, mp_obj_str_get_qstr(data, args[0]), args[1], args[2]);
    }
    static byte* type_call(GlobalData* data, byte* self_in, long n_args, long n_kw, byte** args)
    {
        var self = (_mp_obj_type_t*)self_in;
        if (self->make_new == null) type_error(data, "cannot create '%q' instances"u8, (long)self->name);
        mp_map_t kw_args;
        mp_map_init_fixed_table(data, &kw_args, n_kw, args + n_args);
        return self->make_new(data, self, n_args, args, &kw_args);
    }
    static void type_attr(GlobalData* data, byte* self_in, long attr, byte** dest)
    {
        var self = (_mp_obj_type_t*)self_in;
        _mp_obj_type_t* found_in;
        var member = dest[0] == null ? class_lookup(data, self, attr, &found_in) : null;
        if (member != null) mp_convert_member_lookup(data, null, self, member, dest);
        else if (dest[0] == null && attr == MP_QSTR___name__) dest[0] = MP_OBJ_NEW_QSTR(self->name);
        else if (dest[0] != null && is_class(self)) map_attr_store(data, &self->locals_dict->map, attr, dest);
    }
    static byte* wrapper_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args)
    {
        var super = type == &data->objtype.mp_type_super ? 1 : 0;
        mp_arg_check_num(data, n_args, kw_args, 1 + super, 1 + super, 0);
        var o = m_new_obj<mp_obj_static_class_method_t>(data);
        *o = new mp_obj_static_class_method_t { type = type, fun = args[0], obj = args[super] };
        return (byte*)o;
    }
    static void super_attr(GlobalData* data, byte* self_in, long attr, byte** dest)
    {
        var self = (mp_obj_static_class_method_t*)self_in;
        _mp_obj_type_t* found_in = &data->objtype.mp_type_object, cls = (_mp_obj_type_t*)self->fun;
        byte* member = null;
        for (long i = 0; dest[0] == null && member == null && i < n_bases(data, cls); i++) member = class_lookup(data, base_at(data, cls, i), attr, &found_in);
        if (dest[0] == null && member == null && attr == MP_QSTR___init__) member = (byte*)&data->objtype.object___init___obj;
        var type = mp_obj_is_type(self->obj, &data->objtype.mp_type_type) ? (_mp_obj_type_t*)self->obj : mp_obj_get_type(data, self->obj);
        if (member != null) mp_convert_member_lookup(data, self_for(data, self->obj, found_in), type, member, dest);
    }
    /// In: dest[0] the class, dest[1] self (the VM's stack slots); out: method and self.
    public static void mp_load_super_method(GlobalData* data, long attr, byte** dest)
    {
        var super = new mp_obj_static_class_method_t { type = &data->objtype.mp_type_super, fun = dest[0], obj = dest[1] };
        mp_load_method(data, (byte*)&super, attr, dest);
    }
    public static byte mp_obj_is_subclass_fast(GlobalData* data, byte* @object, byte* classinfo)
    {
        if (@object == classinfo || classinfo == (byte*)&data->objtype.mp_type_object) return 1;
        for (long i = 0; i < n_bases(data, (_mp_obj_type_t*)@object); i++) if (mp_obj_is_subclass_fast(data, (byte*)base_at(data, (_mp_obj_type_t*)@object, i), classinfo) != 0) return 1;
        return 0;
    }
    public static byte* mp_instance_cast_to_native_base(GlobalData* data, byte* self_in, byte* native_type)
    {
        var type = mp_obj_get_type(data, self_in);
        return (byte*)type == native_type ? self_in : is_class(type) && mp_obj_is_subclass_fast(data, (byte*)type, native_type) != 0 ? subobj(self_in) : null;
    }
    public static void mp_obj_assert_native_inited(GlobalData* data, byte* native_object)
    {
        if (native_object == null) mp_raise_AttributeError(data, MP_ERROR_TEXT(data, "call super().__init__() first"u8));
    }
    static byte* property_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args)
    {
        var vals = stackalloc byte*[4];
        mp_arg_parse_all(data, n_args, args, kw_args, 4, (_mp_arg_t*)&data->objproperty.property_make_new_allowed_args, (mp_arg_val_t*)vals);
        var o = m_new_obj<mp_obj_property_t>(data);
        *o = new mp_obj_property_t { type = type, getter = vals[0], setter = vals[1], deleter = vals[2] };
        return (byte*)o;
    }
    static byte* property_with(GlobalData* data, byte* self_in, int index, byte* fun)
    {
        var o = m_new_obj<mp_obj_property_t>(data);
        *o = *(mp_obj_property_t*)self_in;
        (&o->getter)[index] = fun;
        return (byte*)o;
    }
    static byte* property_getter(GlobalData* data, byte* self_in, byte* fun) => property_with(data, self_in, 0, fun);
    static byte* property_setter(GlobalData* data, byte* self_in, byte* fun) => property_with(data, self_in, 1, fun);
    static byte* property_deleter(GlobalData* data, byte* self_in, byte* fun) => property_with(data, self_in, 2, fun);
    public static byte** mp_obj_property_get(GlobalData* data, byte* self_in) => &((mp_obj_property_t*)self_in)->getter;
    public static byte* mp_obj_new_bound_meth(GlobalData* data, byte* meth, byte* self)
    {
        var o = m_new_obj<mp_obj_bound_meth_t>(data);
        *o = new mp_obj_bound_meth_t { type = &data->objtype.mp_type_bound_meth, meth = meth, self = self };
        return (byte*)o;
    }
    public static byte* mp_call_method_self_n_kw(GlobalData* data, byte* meth, byte* self, long n_args, long n_kw, byte** args)
    {
        long n = n_args + 2 * n_kw;
        var all = stackalloc byte*[(int)n + 1];
        all[0] = self;
        Buffer.MemoryCopy(args, all + 1, n * 8, n * 8);
        return mp_call_function_n_kw(data, meth, n_args + 1, n_kw, all);
    }
    static byte* bound_meth_call(GlobalData* data, byte* self_in, long n_args, long n_kw, byte** args) =>
        mp_call_method_self_n_kw(data, ((mp_obj_bound_meth_t*)self_in)->meth, ((mp_obj_bound_meth_t*)self_in)->self, n_args, n_kw, args);
}
