namespace Telerik.OpenAccess.Sdk.CodeModelWrapper
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using EnvDTE;
	using EnvDTE80;
	using TeldaTor.DataObjects.tools.workbench.model;
	using Telerik.OpenAccess.Reflect;
	using System.IO;
	using Telerik.OpenAccess.Diagnostics.Tracing;
	using RT = Telerik.OpenAccess.RT;

	/// <summary>
	/// Wraps one type seen either through the IDE code model (codeTypeBehind) or as a compiled
	/// class (classBehind) and answers Java-style reflection questions about it. Instances are
	/// shared through a static name cache, so any two lookups of the same name return the same
	/// object until the cache is cleared.
	/// </summary>
	public sealed class CMWClass
	{
		#region static 
		/// <summary>
		/// Keyed by full name and, for compiled classes, by alias name as well, so one instance can
		/// sit under two keys. Every read and write of this dictionary is done under lock(cache),
		/// and the same lock also guards the optional caches.
		/// </summary>
		private static readonly Dictionary<string, CMWClass> cache;
		public static readonly CMWClass ObjectClass;
		#region Optimizations

		/// <summary>
		/// The code models the cache was built against. loadClass compares them by reference on
		/// every call, and any difference flushes the code-model entries.
		/// </summary>
		private static EnvDTE.CodeModel[] cachedCodeModels;
		#endregion

		/// <summary>
		/// Turns on the per-field primary key cache, the "no app id" set and the field list cache.
		/// The null checks keep whatever is already cached when this is called twice. While these
		/// caches are null, every lookup is computed again.
		/// </summary>
		public static void enableCaching()
		{
			lock (cache)
			{
				if (cachedPKInfos == null)
					cachedPKInfos = new Dictionary<CompositeCacheKey, bool>();
				if (appIdNotFoundFor == null)
					appIdNotFoundFor = new Telerik.OpenAccess.RT.PureSet<string>();
				if (fieldsOfClasses == null)
					fieldsOfClasses = new Dictionary<string, CMWField[]>();
			}
		}
		/// <summary>
		/// Setting the caches to null switches them off. Code that reads them must test for null
		/// first, and isPrimaryKeyField and getDeclaredFields do.
		/// </summary>
		public static void disableCaching()
		{
			lock (cache)
			{
				cachedPKInfos = null;
				appIdNotFoundFor = null;
				fieldsOfClasses = null;
			}
		}
		/// <summary>
		/// The object class must exist before the cache is filled, because it goes in under both
		/// "object" and its Java alias. A lookup by either name therefore never reaches the loader.
		/// </summary>
		static CMWClass()
		{
			ObjectClass = new CMWClass("object", "java.lang.Object", RT.ClassHelper.FromClass(typeof(object)), null, false, false);
			cache = new Dictionary<string, CMWClass>(101);
			cache[ObjectClass.name] = ObjectClass;
			cache[ObjectClass.aliasName] = ObjectClass;
		}

		#endregion

		#region Trivial instance variables

		private readonly string name;
		private readonly string aliasName;
		private readonly EnvDTE.CodeType codeTypeBehind;
		private readonly Reflect.Class classBehind;
		private readonly bool __isArray;
		private bool __isGeneric;
		private CMWClass[] componentType;
		private CMWClass superClass;

		private long persistentAttributeValidUntil;
		private string persistentAttribute;

		private static Telerik.OpenAccess.RT.PureSet<string> appIdNotFoundFor;
		private static Dictionary<CompositeCacheKey, bool> cachedPKInfos;
		private static Dictionary<string, CMWField[]> fieldsOfClasses;

		#endregion

		/// <summary>
		/// At least one of classBehind or typeBehind must be set unless isArr is true, otherwise
		/// NothingBehind is thrown. For C# code types, name is rewritten into the nesting form with
		/// '+'.
		/// </summary>
		private CMWClass(string name, string aliasName, Reflect.Class classBehind, EnvDTE.CodeType typeBehind, bool isArr, bool isGen)
		{
			this.name = name;
			this.aliasName = aliasName;
			this.classBehind = classBehind;
			this.codeTypeBehind = typeBehind;
			this.__isArray = isArr;
			this.__isGeneric = isGen;
			// The superclass is not walked for object itself, because that would recurse. It is
			// also skipped for the three generic list types named here. If the superclass lookup
			// throws, superClass stays null.
			if (classBehind != null &&
				classBehind.ToType() != typeof(object) &&
				!"System.Collections.ObjectModel.ObservableCollection`1".Equals(name) &&
				!"Telerik.OpenAccess.TrackedBindingList`1".Equals(name) &&
				!"Telerik.OpenAccess.TrackedList`1".Equals(name))
			{
				try
				{
					this.superClass = wrap(classBehind.getSuperclass());
				}
				catch (Exception exc)
				{
					GC.KeepAlive(exc);
				}
			}

			// C# code-model names for nested types use '.' between the outer and inner type. The
			// runtime form uses '+', so the part after the namespace is converted. Example:
			// namespace "A.B" with name "A.B.Outer.Inner" becomes "A.B.Outer+Inner".
			if (typeBehind != null && !isArr && typeBehind.Language == EnvDTE.CodeModelLanguageConstants.vsCMLanguageCSharp)
			{
				// for nested classes, C# DOM only returns the simple name; we must
				// make sure to prepend the namespace
				var nsp = typeBehind.Namespace == null ? null : typeBehind.Namespace.FullName;
				if (string.IsNullOrEmpty(nsp))
				{
					// With no namespace, the converted value goes only into the local parameter
					// and this.name keeps the original dotted form. Only the else branch assigns
					// the field.
					name = name.Replace('.', '+');
				}
				else
				{
					// This assumes name starts with nsp followed by a dot. The +1 skips that dot.
					name = name.Substring(nsp.Length + 1);
					this.name = nsp + "." + name.Replace('.', '+');
				}

			}

			if (classBehind == null && typeBehind == null && !this.__isArray)
				throw NothingBehind();
		}

		#region java.lang.Class 
		/// <summary>
		/// Java-like: Return true if and only if
		/// this class represents an array class.
		/// </summary>		
		public bool isArray()
		{
			if (classBehind != null)
				return classBehind.isArray();
			else
				return this.__isArray;
		}

		/// <summary>
		/// Only compiled classes can answer this. A code-model-only type throws.
		/// </summary>
		public bool isAbstract()
		{
			if (classBehind != null)
				return classBehind.ToType().IsAbstract;
			else
				throw NothingBehind();
		}

		public bool isPublic()
		{
			if (classBehind != null)
				return classBehind.ToType().IsPublic;
			else if (codeTypeBehind != null)
				return codeTypeBehind.Access == EnvDTE.vsCMAccess.vsCMAccessPublic;
			else
				throw NothingBehind();
		}

		private Exception NothingBehind()
		{
			return new System.MethodAccessException("Neither CodeModel nor a compiled type is behind '" + name + "'.");
		}
		/// <summary>
		/// This returns null for non-arrays and for arrays built from a compiled type that had no
		/// component set.
		/// </summary>
		public CMWClass getComponentType()
		{
			if (this.componentType == null || !this.__isArray)
				return null;
			else
				return this.componentType[0];
		}
		/// <summary>
		/// Java-like: Return the name of the entity
		/// (class, interface, array class, primitive type) represented by
		/// the Class.
		/// </summary>
		public string getName()
		{
			return this.name;
		}

		/// <summary>
		/// Java-like: Return CMWField63 objects representing all the
		/// declared fields of the class represented by this Class.
		/// </summary>
		public CMWField[] getDeclaredFields()
		{
			return getDeclaredFields(false);
		}

		/// <summary>
		/// Java-like: Return CMWField objects representing all the
		/// declared fields of the class represented by this Class.
		/// </summary>	
		/// <param name="searchBase">true: also search of fields in the superclass. false: does not search for fields in the superclass. </param>
		public CMWField[] getDeclaredFields(bool searchBase)
		{
			lock (this)
			{
				if (this.classBehind != null || this.codeTypeBehind is CodeInterface)
				{
					var rv = new CMWField[0];
					if (fieldsOfClasses != null)
						fieldsOfClasses[name] = rv;
					return rv;
				}

				System.Collections.IList fields = null;
				CMWField[] cachedFields;
				// A cache hit is copied into a fresh list, so adding base fields below never
				// changes the cached array.
				if (fieldsOfClasses != null && fieldsOfClasses.TryGetValue(name, out cachedFields))
				{
					fields = new System.Collections.ArrayList(cachedFields);
				}

				if (fields == null)
				{
					fields = new ArrayList();

					ArrayList javaFields = null;
					try
					{
						// Any failure here, such as the type or method not being found or the call
						// throwing, leaves javaFields null. The class then reports no fields of
						// its own.
						Type supportClass = Telerik.OpenAccess.RT.ClassHelper.forName("Telerik.OpenAccess.Sdk.Addin.API.RuntimeSupport").ToType();
						System.Reflection.MethodInfo methodGetMembers = supportClass.GetMethod("GetMemberOfClass");
						object[] methodArgs = new object[1];
						methodArgs[0] = codeTypeBehind;
						Object result = methodGetMembers.Invoke(null, methodArgs);
						if (result != null && result is System.Collections.ArrayList)
						{
							javaFields = (ArrayList)result;
						}
					}
					catch (Exception ex)
					{
						GC.KeepAlive(ex);
					}

					if (javaFields != null)
					{
						foreach (CodeVariable v in javaFields)
						{
							string fieldName = v.Name;
							// Members that start with this prefix are skipped, so they never show
							// up as fields.
							if (fieldName.StartsWith("OpenAccessEnhanced", StringComparison.Ordinal))
								continue;
							CodeTypeRef fieldTypeRef = v.Type;

							bool isStatic = false;
							try { isStatic = v.IsShared; }
							catch (System.NotImplementedException)
							{
								// insufficient parsing cannot answer this;
								// assume non-static
							}

							var access = v.Access;
							bool isConstant = v.IsConstant;
							bool isTransient = Utils.GetTransientAttribute(v) != null;

							CMWClass fieldType = null;
							// Array fields are named by the element type plus one "[]" per rank,
							// then loaded. Example: an int element with rank 2 gives "int[][]". If
							// the element name is empty, the field gets no type and is dropped.
							if (fieldTypeRef.TypeKind == EnvDTE.vsCMTypeRef.vsCMTypeRefArray)
							{
								int rank;
								try
								{
									rank = fieldTypeRef.Rank;
								}
								catch (System.NotImplementedException)
								{
									// insufficient parsing cannot answer this;
									// the CMW desktop side, which is what we 
									// ultimately want to fool, does not 
									// understand rank > 1, so assume 1.
									rank = 1;

								}
								var fieldCanonTypeName = fieldTypeRef.ElementType.AsFullName;
								if (fieldCanonTypeName.Length > 0)
								{
									for (int i = 0; i < rank; i++)
										fieldCanonTypeName += "[]";
									fieldType = loadClassNoExc(fieldCanonTypeName, getCodeModels(), false, codeTypeBehind.Language);
								}
							}
							else if (fieldTypeRef.TypeKind == EnvDTE.vsCMTypeRef.vsCMTypeRefCodeType &&
								fieldTypeRef.CodeType != null &&
								fieldTypeRef.CodeType.Kind == EnvDTE.vsCMElement.vsCMElementEnum)
							{
								// For enum fields, the field's type becomes the enum's underlying
								// type (for example int), not the enum itself. If no underlying
								// type is found, the field is dropped.
								var enumType = fieldTypeRef.CodeType;
								// enumTypeRef.CodeType returns a type in declaring type's InfoLocation, which we don't want
								enumType = getActualCodeType(enumType);
								var utype = Utils.getEnumUnderlyingType((CodeEnum)enumType);
								if (utype != null)
									fieldType = loadClassNoExc(utype, getCodeModels(), false, codeTypeBehind.Language);
							}
							else
							{
								fieldType = loadClassNoExc(fieldTypeRef.AsFullName, getCodeModels(), false, codeTypeBehind.Language);
							}

							// Fields whose type cannot be loaded are silently left out of the
							// result.
							if (fieldType != null)
								fields.Add(new CMWField(fieldName, v, fieldType, getModifier(isStatic, isConstant, isTransient, access), this));
						}
					}

					var fieldArray = new CMWField[fields.Count];
					fields.CopyTo(fieldArray, 0);
					// Only the class's own fields are cached. Base fields are added after this, on
					// every call.
					if (fieldsOfClasses != null)
						fieldsOfClasses[name] = fieldArray;
				}

				// The recursion goes up the superClass chain until a class has no superclass.
				// Every level locks its own instance.
				if (searchBase && this.superClass != null)
				{
					CMWField[] supers = this.superClass.getDeclaredFields(true);
					if (supers != null)
						global::SupportClass.ICollectionSupport.AddAll(fields, supers);
				}

				CMWField[] rv2 = new CMWField[fields.Count];
				fields.CopyTo(rv2, 0);
				return rv2;
			}
		}

		/// <summary>
		/// Computes MemberInfo.getModifiers().
		/// </summary>
		/// <param name="isStatic">Is the program element static?</param>
		/// <param name="isConstant">Is the program element some type of constant?</param>
		/// <param name="isTransient">Is the program element transient?</param>
		/// <param name="access">The program element's accessibility</param>
		/// <returns>Bitwise OR of modifier flags.</returns>
		public static int getModifier(bool isStatic, bool isConstant, bool isTransient, EnvDTE.vsCMAccess access)
		{
			int rv = isStatic ? 8 : 0; // static
			if (isConstant)
			{
				rv |= 16; // final
			}
			if (isTransient)
			{
				rv |= 128; // transient
			}
			if ((access & EnvDTE.vsCMAccess.vsCMAccessPrivate) != 0)
			{
				rv |= 2; // private
			}
			else if ((access & EnvDTE.vsCMAccess.vsCMAccessPublic) != 0)
			{
				rv |= 1; // public
			}
			else if ((access & EnvDTE.vsCMAccess.vsCMAccessProtected) != 0)
			{
				rv |= 4; // protected
			}
			return rv;
		}

		/// <summary>
		/// Java-like: Return a Field63 object representing the specified
		/// declared field of the class represented by this Class.
		/// </summary>
		/// <param name="fldName">the name of the Field</param>
		/// <exception cref="FieldAccessException">If a field with the specified name is not found.</exception>
		public CMWField getDeclaredField(string fldName)
		{
			return getDeclaredField(fldName, false);
		}

		/// <summary>
		/// Java-like: Return a Field63 object representing the specified
		/// declared field of the class represented by this Class.
		/// </summary>
		/// <param name="fldName">the name of the Field</param>
		/// <param name="searchBase">true: search for the Field in the superclass. false: do not search for the field in the superclass. </param>
		/// <exception cref="FieldAccessException">If a field with the specified name is not found.</exception>
		public CMWField getDeclaredField(string fldName, bool searchBase)
		{
			if (!this.Equals(ObjectClass))
			{
				int lastDot = fldName.LastIndexOf('.');
				if (lastDot > -1)
				{
					fldName = fldName.Substring(lastDot + 1);
					searchBase = true;
				}

				// This always reads only the class's own fields. The base classes are searched
				// afterwards through recursion, and only when searchBase is true.
				var fields = getDeclaredFields();
				for (int i = 0; i < fields.Length; i++)
					if (fields[i].getName().Equals(fldName))
						return fields[i];

				if (searchBase && this.superClass != null)
					return superClass.getDeclaredField(fldName, true);
			}
			throw new System.FieldAccessException(fldName);
		}

		/// <summary>
		/// The attribute value is cached for 1,000,000 ticks, which is 100 ms, per instance.
		/// Changes to the source are seen only after that time has passed.
		/// </summary>
		private string getPersistentAttribute()
		{
			if (codeTypeBehind == null)
				return null;

			if (this.persistentAttributeValidUntil < DateTime.UtcNow.Ticks)
			{
				persistentAttributeValidUntil = DateTime.UtcNow.Ticks + 1000000;
				var pa = Utils.GetPersistentAttribute(codeTypeBehind);
				persistentAttribute = pa == null ? null : pa.Value;
			}
			return persistentAttribute;
		}

		/// <summary>
		/// Java-like: Returns the declared fields that have FetchField attributes applied together with their respective list of attributes.
		/// </summary>		
		public System.Collections.Hashtable getFetchFieldAttributes()
		{
			CMWField[] fields = getDeclaredFields();
			System.Collections.Hashtable map = new System.Collections.Hashtable();
			for (int i = 0; i < fields.Length; i++)
			{
				CMWField field = fields[i];
				System.Collections.ArrayList FetchFieldAttributes = field.GetFetchFieldAttribute();
				if (FetchFieldAttributes != null)
				{
					map[field.getName()] = FetchFieldAttributes;
				}
			}
			return map;
		}

		public bool isSingleIdentity()
		{
			var pa = getPersistentAttribute();
			return pa != null && Utils.extractSingleIdField(pa) != null;
		}

		/// <summary>
		/// A short id class name with no dot is first tried as a nested class of this class. If
		/// that is not found, the name is returned unchanged.
		/// </summary>
		public string getAppIdClassName()
		{
			var pa = getPersistentAttribute();
			if (pa != null)
			{
				var name = Utils.extractPartialAppIdClassName(this, pa);
				// Let's see if such a class exists defined as an inner class
				if (!string.IsNullOrEmpty(name) && name.IndexOf('.') < 0)
				{
					// This uses cachedCodeModels directly, which is the same array that
					// getCodeModels returns.
					var ocls = loadClassNoExc(getName() + "." + name, cachedCodeModels, false, this.Language);
					if (ocls != null)
						return ocls.getName();
				}
				return name;
			}
			return null;
		}
		/// <summary>
		/// Results are cached per (class name, field name) while caching is on. Classes already
		/// known to have no persistent attribute or no id class skip the lookups that follow.
		/// </summary>
		internal bool isPrimaryKeyField(string fldname)
		{
			// fld stays null when caching is off. updatePKCache stores only when the cache exists,
			// so a null key never reaches the dictionary.
			CompositeCacheKey fld = null;
			if (cachedPKInfos != null)
			{
				fld = new CompositeCacheKey(name, fldname);
				bool it;
				if (cachedPKInfos.TryGetValue(fld, out it))
				{
					return it;
				}
				if (appIdNotFoundFor.Contains(name))
					return updatePKCache(fld, false);
			}

			if (codeTypeBehind == null)
			{
				return updatePKCache(fld, false);
			}
			var pa = getPersistentAttribute();
			if (pa == null)
			{
				if (appIdNotFoundFor != null)
					appIdNotFoundFor.Add(name);
				return updatePKCache(fld, false);
			}
			// is fldname the single identity field?
			var singleIdFldName = Utils.extractSingleIdField(pa);
			// With single identity, only the named field counts, and the id class is never looked
			// at.
			if (singleIdFldName != null)
			{
				if (singleIdFldName.Equals(fldname))
				{
					return updatePKCache(fld, true);
				}
				else
				{
					return updatePKCache(fld, false);
				}
			}

			// app id looks like "instance.app.Key"
			string appIdClassName = null;
			try
			{
				appIdClassName = getAppIdClassName();
				if (appIdClassName == null)
				{
					return updatePKCache(fld, false);
				}
			}
			catch (System.FieldAccessException)
			{
				// IGNORE
			}

			// There is no requirement that the app id class name is fully qualified
			var clsname = getName() + ".ID";
			if (appIdClassName != null && clsname.EndsWith(appIdClassName, StringComparison.Ordinal))
				appIdClassName = clsname;

			CMWClass appIdClass;
			// This remembers only the last id class lookup on this instance, keyed by its name.
			if (cachedAppIdClassName != null && cachedAppIdClassName.Equals(appIdClassName))
				appIdClass = cachedAppIdClass;
			else
			{
				cachedAppIdClassName = appIdClassName;
				cachedAppIdClass = appIdClass = loadClassNoExc(appIdClassName, getCodeModels(), true, codeTypeBehind.Language);
			}
			if (appIdClass == null)
			{
				if (appIdNotFoundFor != null)
					appIdNotFoundFor.Add(name);
				return updatePKCache(fld, false);
			}

			var fields = appIdClass.getDeclaredFields();
			foreach (var appIdFld in fields)
			{
				if (appIdFld.getName().Equals(fldname))
					return updatePKCache(fld, true);
			}
			return updatePKCache(fld, false);
		}

		private static bool updatePKCache(CompositeCacheKey fld, bool isPkField)
		{
			if (cachedPKInfos != null)
			{
				cachedPKInfos[fld] = isPkField;
			}
			return isPkField;
		}
		#region New APIs for metadata extraction tools

		private string cachedAppIdClassName;
		private CMWClass cachedAppIdClass;

		#endregion

		/// <summary>
		/// Code-model classes with no base listed get ObjectClass. Compiled classes get their real
		/// superclass, or null when it could not be loaded.
		/// </summary>
		public CMWClass getSuperclass()
		{
			return superClass;
		}

		#endregion

		#region Now-public APIs (from other clients)

		public bool isInterface()
		{
			if (this.classBehind != null)
				return classBehind.isInterface();
			else
				return this.codeTypeBehind is CodeInterface;
		}

		public bool isEnum()
		{
			if (codeTypeBehind == null)
				return false;
			else
				return codeTypeBehind is EnvDTE.CodeEnum;
		}

		/// <summary>
		/// Only enums change here, to their underlying type. Every other type returns itself.
		/// </summary>
		internal CMWClass GetUnderlyingType()
		{
			if (isEnum())
			{
				var ut = Utils.getEnumUnderlyingType((EnvDTE.CodeEnum)codeTypeBehind);
				return loadClass(ut, getCodeModels(), false, null);
			}
			else
			{
				return this;
			}
		}


		public bool isPrimitive()
		{
			if (classBehind == null)
				return false;
			else
				return classBehind.isPrimitive();
		}

		#endregion

		#region Generic Utils and Reflection-spwanet extensions

		/// <summary>
		/// Java method, only used internally by the enhancer
		/// to extract the type definition out of a generic instance type  
		/// </summary>
		/// <returns></returns>
		public CMWClass GetGenericTypeDefinition()
		{
			// For a generic type that has no compiled class behind it, this returns the instance
			// itself.
			if (this.IsGenericType())
			{
				try
				{
					if (classBehind != null)
						return loadClass(classBehind.GetGenericTypeDefinition().ToType().FullName, getCodeModels(), false, null);
				}
				catch (Exception e)
				{
					GC.KeepAlive(e);
				}
			}
			return this;
		}
		/// <summary>
		/// Compiled types are tested by assignability. Generic list types that cannot be detected
		/// that way are matched by name. Code-model types are checked through CheckIs, and anything
		/// that is a dictionary is excluded there.
		/// </summary>
		public bool IsList()
		{
			if (this.classBehind != null)
			{
				var t = this.classBehind.ToType();
				var rv = typeof(System.Collections.IList).IsAssignableFrom(t) || (typeof(System.Collections.IList).IsAssignableFrom(t) && !typeof(System.Collections.IDictionary).IsAssignableFrom(t));
				if (!rv && name.Equals("System.Collections.Generic.IList`1"))
					rv = true;
				if (!rv && name.Equals("System.Collections.ObjectModel.ObservableCollection`1"))
					rv = true;
				if (!rv && name.Equals("Telerik.OpenAccess.TrackedBindingList`1"))
					rv = true;
				if (!rv && name.Equals("Telerik.OpenAccess.TrackedList`1"))
					rv = true;
				return rv;
			}
			return CheckIs(codeTypeBehind, new Type[] { typeof(System.Collections.IList), typeof(System.Collections.IList) }, new Type[] { typeof(System.Collections.IDictionary) });
		}
		public bool IsCollection()
		{
			if (this.classBehind != null)
			{
				var t = this.classBehind.ToType();
				// The second operand of the OR adds nothing, so compiled dictionaries that
				// implement ICollection still count as collections here.
				var rv = typeof(System.Collections.ICollection).IsAssignableFrom(t) || (typeof(System.Collections.ICollection).IsAssignableFrom(t) && !typeof(System.Collections.IDictionary).IsAssignableFrom(t));
				// check if type is a generic interface that we support - there is
				// no way of doing it via the .net Type system
				if (name.Equals("System.Collections.Generic.IList`1") || name.Equals("System.Collections.Generic.ICollection`1") || name.Equals("Telerik.OpenAccess.TrackedBindingList`1") || name.Equals("Telerik.OpenAccess.TrackedList`1") || name.Equals("System.Collections.ObjectModel.ObservableCollection`1"))
				{
					rv = true;
				}
				return rv;
			}
			return CheckIs(codeTypeBehind, new Type[] { typeof(System.Collections.ICollection), typeof(System.Collections.ICollection) }, new Type[] { typeof(System.Collections.IDictionary) });
		}
		public bool IsMap()
		{
			if (this.classBehind != null)
			{
				var t = this.classBehind.ToType();
				var rv = typeof(System.Collections.IDictionary).IsAssignableFrom(t);
				if (name.Equals("System.Collections.Generic.IDictionary`2"))
					rv = true;
				return rv;
			}
			return CheckIs(codeTypeBehind, new Type[] { typeof(System.Collections.IDictionary), typeof(System.Collections.IDictionary) }, null);
		}
		public bool IsStream()
		{
			if (this.classBehind != null)
			{
				var t = this.classBehind.ToType();
				var rv = typeof(Stream).IsAssignableFrom(t);
				if (name.Equals("Telerik.OpenAccess.BinaryStream"))
					rv = true;
				return rv;
			}
			// Code-model types count as streams if they derive from Stream or from BinaryStream,
			// and nothing is excluded.
			return CheckIs(codeTypeBehind, new Type[] { typeof(Stream), typeof(BinaryStream) }, new Type[0]);
		}

		/// <summary>
		/// Checks whether the type represented by codeType is one of the Types represented in oneOf, except for the types specified in noneOf.
		/// It goes recursivel through the inheritance hierarchy.
		/// </summary>
		/// <param name="codeType"></param>
		/// <param name="oneOf"></param>
		/// <param name="noneOf"></param>
		/// <returns></returns>
		private bool CheckIs(EnvDTE.CodeType codeType, Type[] oneOf, Type[] noneOf)
		{
			if (noneOf != null && noneOf.Length > 0 && CheckIs(codeType, noneOf, null))
			{
				return false;
			}
			if (codeType is CodeInterface)
			{
				var name = codeType.FullName;
				for (int i = 0; i < oneOf.Length; i++)
				{
					if (oneOf[i].FullName.Equals(name))
						return true;
				}
				foreach (var b in codeType.Bases)
				{
					if (b is CodeTypeRef)
					{
						try
						{
							if (loadClass(((CodeTypeRef)b).AsFullName, getCodeModels()).IsOrImplementsOneOf(oneOf))
								return true;
						}
						catch (Exception e)
						{
							GC.KeepAlive(e);
						}
					}
					else if (b is CodeInterface)
					{
						try
						{
							if (loadClass(((CodeInterface)b).FullName, getCodeModels()).IsOrImplementsOneOf(oneOf))
								return true;
						}
						catch (Exception e)
						{
							GC.KeepAlive(e);
						}
					}
				}
				return false;
			}
			else if (codeType is CodeClass)
			{
				var cc = ((CodeClass)codeType);

				// first check if class impl the interface
				foreach (var b in cc.ImplementedInterfaces)
				{
					if (b is CodeTypeRef)
					{
						try
						{
							if (loadClass(((CodeTypeRef)b).AsFullName, getCodeModels()).IsOrImplementsOneOf(oneOf))
								return true;
						}
						catch (Exception e)
						{
							GC.KeepAlive(e);
						}
					}
					else if (b is CodeInterface)
					{
						try
						{
							if (loadClass(((CodeInterface)b).FullName, getCodeModels()).IsOrImplementsOneOf(oneOf))
								return true;
						}
						catch (Exception e)
						{
							GC.KeepAlive(e);
						}
					}
				}
				// if it does not implement the interface check it's superclasses
				return superClass != null && superClass.IsOrImplementsOneOf(oneOf);
			}

			return false;
		}
		// NOTE: when there is a compiled class behind, it does not need to check the type hierarchy
		private bool IsOrImplementsOneOf(Type[] oneOf)
		{
			if (classBehind != null)
			{
				for (int i = 0; i < oneOf.Length; i++)
				{
					if (object.ReferenceEquals(classBehind, oneOf[i]))
						return true;
					if (oneOf[i].IsAssignableFrom(classBehind.ToType()))
						return true;
				}

				return false;
			}

			return CheckIs(this.codeTypeBehind, oneOf, null);
		}
		#endregion Generic Utils and ReflectionSpwan Stuff

		#region String fields specific extensions
		public bool IsString()
		{
			return name.Equals("string") || name.Equals("java.lang.String");
		}
		#endregion String fields specific extensions

		#region Methods related to caching
		/// <summary>
		/// This drops every cached entry that is backed by the code model, or is an array of such a
		/// type, so that source edits are picked up. Compiled types stay. It also turns the
		/// optional caches off, and enableCaching must be called again to restore them.
		/// </summary>
		public static void clearCache(EnvDTE.CodeModel[] codeModels)
		{
			lock (cache)
			{
				cachedCodeModels = codeModels;
				var toRemove = new List<string>(cache.Count);
				foreach (var key in cache.Keys)
				{
					CMWClass c = cache[key];
					// note! we check for code type as well; also covers the case of enum,
					// which distinguishes between codeTypeRef.UnderlyingType() and utype in codeTypeRef.AsFullName
					if (c.getCodeType() != null ||
						(c.getComponentType() != null && c.getComponentType().getCodeType() != null))
						toRemove.Add(key);
				}

				foreach (var key in toRemove)
				{
					cache.Remove(key);
				}

				DesigntimeClass.clearCache();
				disableCaching();
			}
		}
		#endregion

		public static CMWClass loadClassNoExc(string fullClsName, EnvDTE.CodeModel[] codeModels, bool mayBePartialName, string language)
		{
			try
			{
				return loadClass(fullClsName, codeModels, mayBePartialName, language);
			}
			catch (Exception)
			{
				return null;
			}
		}
		public static CMWClass loadClass(string fullClsName, EnvDTE.CodeModel[] codeModels)
		{
			return loadClass(fullClsName, codeModels, false, null);
		}

		/// <summary>
		/// This handles Java object array names. Example: "[Ljava.lang.String;" gives
		/// "java.lang.String". Primitive Java arrays throw, and names that are not arrays give
		/// null.
		/// </summary>
		private static string checkJavaArray(string clsName)
		{
			int length = clsName.Length;
			if (length > 2 && clsName[0] == '[' && clsName[length - 1] == ';')
			{
				if (clsName[1] == 'L')
					return clsName.Substring(2, length - 1 - 2);
				else
					throw new NotImplementedException("Array handling not implemented fully.");
			}
			else
				return null;
		}

		/// <summary>
		/// This stores the class under its CLR full name and also under its alias when that name is
		/// different.
		/// </summary>
		private static CMWClass _Cachify(Reflect.Class clazz)
		{
			var t = clazz.ToType();
			var name = t.FullName;
			var aliasName = clazz.getName();
			var result = new CMWClass(name, aliasName, clazz, null, t.IsArray, t.IsGenericType);
			cache[name] = result;
			if (!name.Equals(aliasName))
				cache[aliasName] = result;

			return result;
		}

		/// <summary>
		/// The order is: check the code models, try the name cache, then generics, arrays, built-in
		/// types, an exact code-model lookup, an optional partial match, and finally the runtime
		/// class helper. The whole lookup runs under the cache lock, so recursive loads re-enter
		/// the same lock.
		/// </summary>
		public static CMWClass loadClass(string fullClsName, EnvDTE.CodeModel[] codeModels, bool mayBePartialName, string language)
		{
			if (string.IsNullOrEmpty(fullClsName))
				throw new Exception("<no class name was specified>");

			lock (cache)
			{
				#region Caching - Verify CodeModels
				// A different set or order of code models clears the cache before the lookup.
				if (cachedCodeModels == null)
				{
					cachedCodeModels = codeModels;
				}
				else if (cachedCodeModels.Length != codeModels.Length)
				{
					clearCache(codeModels);
				}
				else
				{
					for (int i = 0; i < codeModels.Length; i++)
					{
						// check for reference rather than equals because CodeModels.Equals
						// does not make you believe they are equal.
						if (!object.ReferenceEquals(codeModels[i], cachedCodeModels[i]))
						{
							clearCache(codeModels);
						}
					}
				}
				#endregion

				CMWClass rv;
				if (cache.TryGetValue(fullClsName, out rv))
				{
					return rv;
				}
				bool isArray = fullClsName.EndsWith("[]", StringComparison.Ordinal);
				var javaArrayInnerName = isArray ? null : checkJavaArray(fullClsName);
				IList<string> genericTypeNames = Utils.getGenericTypes(fullClsName, language);
				#region Handling Generics
				if (genericTypeNames.Count > 0)
				{
					if (isArray)
					{
						throw new NotImplementedException("No support for arrays of generic types yet.");
					}
					// Nullable<T> is rewritten into the runtime form "System.Nullable`1[[T]]" and
					// cached under that key. The original spelling is not cached.
					if (genericTypeNames[0].Equals("System.Nullable"))
					{
						if (genericTypeNames[1] == null)
							throw new Exception("Nullable parsing problem " + fullClsName);
						string innerType = genericTypeNames[0] + "`1[[" + genericTypeNames[1] + "]]";
						if (cache.TryGetValue(innerType, out rv))
						{
							return rv;
						}
						var nullable = loadClass(innerType, codeModels, false, language);
						nullable.__isGeneric = true;
						cache[innerType] = nullable;
						return nullable;
					}

					// fully recognized by system, no need for wrapping
					bool fullySupported = true;
					for (int i = 0; i < genericTypeNames.Count; i++)
					{
						if (genericTypeNames[i] == null)
						{
							fullySupported = false;
							break;
						}
					}
					try
					{
						if (fullySupported)
						{
							rv = loadClass(genericTypeNames[0] + "`" + (genericTypeNames.Count - 1), codeModels, false, language);
							return rv;
						}
						rv = loadClassUsingRTClassHelper(fullClsName);
						rv.__isGeneric = true;
						return rv;
					}
					catch (Exception e)
					{
						GC.KeepAlive(e);
						// ok just work with the base class then
					}
				}
				#endregion

				// Arrays of built-in types come from the runtime. Other arrays get a wrapper with
				// no type behind it, and its single component is loaded first.
				if (isArray || javaArrayInnerName != null)
				{
					string cmpName = isArray ? fullClsName.Substring(0, fullClsName.Length - 2) : javaArrayInnerName;
					if (isBuiltInType(cmpName))
					{
						return loadClassUsingRTClassHelper(fullClsName);
					}

					rv = new CMWClass(fullClsName, null, null, null, true, false);
					rv.componentType = new CMWClass[1];
					rv.componentType[0] = loadClass(cmpName, codeModels);
					cache[fullClsName] = rv;
					return rv;
				}

				if (isBuiltInType(fullClsName))
				{
					var clz = RT.ClassHelper.forName(fullClsName);
					return _Cachify(clz);
				}


				CodeType type = null;
				if (codeModels != null)
				{
					for (int i = 0; i < codeModels.Length; i++)
					{
						try
						{
							string s = fullClsName;
							// The code model expects '.' for nested types, so '+' is changed back
							// here.
							if (s.LastIndexOf('+') != -1)
							{
								s = s.Replace('+', '.');
							}
							// The loop stops at the first code model that does not throw, even if
							// that model returns null.
							type = codeModels[i].CodeTypeFromFullName(s);
							break;
						}
						catch (System.Runtime.InteropServices.COMException)
						{
							// ignore: class not found in this CodeModel
						}
						catch (System.ArgumentException)
						{
							// ignore: class not found in this CodeModel (vs2005)
						}
					}
				}

				if (type == null)
				{
					if (mayBePartialName)
					{
						if (codeModels != null)
						{
							for (int i = 0; i < codeModels.Length; i++)
							{
								type = Utils.searchCodeTypePartialMatch(fullClsName, codeModels[i]);
								if (type != null)
									break;
							}
						}
					}
					// class still not found? try it as a java class then
				}

				// java class found in the codeModel
				if (type != null)
				{
					// This is named after the code type's own full name, not the requested string.
					// A partial match can therefore be cached under a different key.
					var result = new CMWClass(type.FullName, null, null, type, false, false);

					if (type is CodeClass)
					{
						try
						{
							// When a class lists more than one base, the last one that resolves
							// becomes the superclass.
							foreach (object receivedBase in type.Bases)
							{
								if (receivedBase is CodeTypeRef)
								{
									result.superClass = loadClass(((CodeTypeRef)receivedBase).AsFullName, codeModels);
								}
								else if (receivedBase is CodeClass)
								{
									result.superClass = loadClass(((CodeClass)receivedBase).FullName, codeModels);
								}
							}
						}
						catch (System.Runtime.InteropServices.COMException) { /* pffft, what can u do */ }
						if (result.superClass == null)
							result.superClass = ObjectClass;
					}
					cache[result.getName()] = result;
					return result;
				}
				else
				{
					CMWClass result = loadClassUsingRTClassHelper(fullClsName);
					if (result == null)
						throw new Exception(fullClsName + " [in CodeModel]");
					return result;
				}
			}
		}
		// Return a class wrapping the provided type.  Type.FullName is used to find
		// a Reflect.Class for the argument.  If none is found null is returned.

		/// <summary>
		/// Loads a class represented by a Java type. Returns null if the
		/// class is not found, or (???) there were errors loading it.
		/// </summary>
		/// <param name="clazz">[in] The type whose FullName is used to find the class</param>
		/// <returns>null if class is not found</returns>
		public static CMWClass wrap(Type clazz)
		{
			if (clazz == null)
				return null;
			return loadClassNoExc(clazz.FullName, getCodeModels(), false, null);
		}

		/// <summary>
		/// Loads a class represented by a Java type. Returns null if the
		/// class is not found, or (???) there were errors loading it.
		/// </summary>		
		/// <returns>null if class is not found</returns>
		public static CMWClass wrap(Reflect.Class clazz)
		{
			if (clazz == null)
				return null;
			return loadClassNoExc(clazz.getName(), getCodeModels(), false, null);
		}

		/// <summary>
		/// Inverse operation from wrap
		/// </summary>	
		/// <returns>null if class is not found</returns>
		public static Reflect.Class unwrap(CMWClass clazz)
		{
			// This builds a design-time class from the runtime type. It returns null when the
			// class exists only in source.
			if (clazz.classBehind == null)
			{
				return null;
			}
			return TeldaTor.util.classhelper.ClassHelper.DesigntimeImpl.FromClass(clazz.classBehind.ToType());
		}

		/// <summary>
		/// Names with a framework or product prefix count as built in, except those with ".Tests."
		/// in them. Undotted primitive keywords also count, in both Java and C# spellings.
		/// </summary>
		private static bool isBuiltInType(string typeName)
		{
			if (typeName == null)
				throw new ArgumentNullException("typeName");

			if (typeName.StartsWith("Microsoft.", StringComparison.Ordinal)
				|| typeName.StartsWith("System.", StringComparison.Ordinal)
				|| typeName.StartsWith("TeldaTor.", StringComparison.Ordinal)
				|| (typeName.StartsWith("Telerik.OpenAccess", StringComparison.Ordinal) && !typeName.Contains(".Tests."))
				)
				return true;

			if (typeName.IndexOf('.', 1) == -1)
			{ // no dots excluding the first char
				if ("int".Equals(typeName)
					|| "char".Equals(typeName)
					|| "double".Equals(typeName)
					|| "long".Equals(typeName)
					|| "short".Equals(typeName)
					|| "byte".Equals(typeName)
					|| "float".Equals(typeName)
					|| "boolean".Equals(typeName)
					|| "decimal".Equals(typeName)
					|| "bool".Equals(typeName)
					)
					return true;
			}

			return false;
		}

		public static EnvDTE.CodeModel[] getCodeModels()
		{
			return cachedCodeModels;
		}

		public EnvDTE.CodeType getCodeType()
		{
			return this.codeTypeBehind;
		}

		internal Reflect.Class getClassBehind()
		{
			return this.classBehind;
		}

		public Type ToType()
		{
			if (classBehind != null)
			{
				return classBehind.ToType();
			}
			throw new NotSupportedException("ToType without classBehind");
		}

		private static bool baseClassImplementsInterface(CodeClass x, string name)
		{

			// strange, the CodeModel API doesn't mentioned anything
			// about the exception normally thrown on a not-supported
			// releaon.  So, I got rid of the try/catch enveloping this
			// and hoped for the best...
			foreach (CodeClass bas in x.Bases)
			{
				foreach (CodeInterface impl in bas.ImplementedInterfaces)
				{
					if (name.Equals(impl.FullName))
						return true;
				}
				// search recursively
				if (baseClassImplementsInterface(bas, name))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Determines whether an instance of another CLass, this CMWClass, can be assigned to a variable of that CMWClass type.
		/// </summary>
		/// <param name="other">CMWClass type</param>
		/// <returns></returns>
		public bool isAssignableFrom(CMWClass other)
		{
			if (other == null)
				throw new NullReferenceException("specified Class parameter is null");
			if (classBehind != null && other.classBehind != null)
			{
				return classBehind.isAssignableFrom(other.classBehind);
			}
			else
			{
				CodeClass cc = null;
				if (other.codeTypeBehind is CodeClass)
					cc = (CodeClass)other.codeTypeBehind;
				if (other.codeTypeBehind != null)
				{
					string fullName;
					if (codeTypeBehind != null)
					{
						fullName = codeTypeBehind.FullName;
					}
					else if (classBehind != null)
					{
						fullName = classBehind.getName();
					}
					else
					{
						throw new Exception("Both codeTypeBehind and classBehind are null");
					}
					if (fullName.Equals(other.getName()))
					{
						return true;
					}
					if (cc != null)
					{
						foreach (CodeInterface impl in cc.ImplementedInterfaces)
						{
							if (fullName.Equals(impl.FullName))
								return true;
						}
					}
					if (other.codeTypeBehind.get_IsDerivedFrom(fullName))
					{
						return true;
					}
					// here is a slight performance improvement becora
					// what I'm doing is wrong. I am assigning superClasses of the other
					// which are not in this' hierarchy! correct code is:
					// foreach(CodeClass bas in cc.Bases)
					// this way, however, you would not be able to treat
					// a class of the abstract type of the object and call superclass functions not
					// available in the base class. I dare to think that this is a broken scenario
					if (cc != null && baseClassImplementsInterface(cc, fullName))
					{
						return true;
					}
				}
			}
			return false;
		}

		public bool IsDotNetCollection()
		{
			if (this.classBehind != null)
			{
				var t = System.Type.GetType(typeof(System.Collections.ICollection).FullName);
				var rv = t.IsAssignableFrom(this.classBehind.ToType());
				if (!rv)
				{
					if (name.Equals("System.Collections.Generic.ICollection`1") || name.Equals("System.Collections.Generic.IList`1") || name.Equals("Telerik.OpenAccess.TrackedBindingList`1") || name.Equals("Telerik.OpenAccess.TrackedList`1") || name.Equals("System.Collections.ObjectModel.ObservableCollection`1"))
					{
						rv = true;
					}
				}
				return rv;
			}
			else if (this.codeTypeBehind != null)
			{
				return CheckIs(codeTypeBehind, new Type[] { typeof(System.Collections.ICollection) }, new Type[] { typeof(System.Collections.IDictionary) });
			}
			return false;
		}
		public bool IsDotNetOrderedCollection()
		{
			if (this.classBehind != null)
			{
				var rv = System.Type.GetType(typeof(System.Collections.IList).FullName).IsAssignableFrom(this.classBehind.ToType()) ||
						 System.Type.GetType(typeof(System.Collections.Stack).FullName).IsAssignableFrom(this.classBehind.ToType()) ||
						 System.Type.GetType(typeof(System.Collections.Queue).FullName).IsAssignableFrom(this.classBehind.ToType());
				if (!rv)
				{
					if (name.Equals("System.Collections.Generic.IList`1") || name.Equals("Telerik.OpenAccess.TrackedBindingList`1") || name.Equals("Telerik.OpenAccess.TrackedList`1") || name.Equals("System.Collections.ObjectModel.ObservableCollection`1"))
					{
						rv = true;
					}
				}
				return rv;
			}
			else if (this.codeTypeBehind != null)
			{
				return CheckIs(codeTypeBehind, new Type[] { typeof(System.Collections.ICollection) }, null) ||
					   this.codeTypeBehind.get_IsDerivedFrom(typeof(System.Collections.Stack).FullName) ||
					   this.codeTypeBehind.get_IsDerivedFrom(typeof(System.Collections.Queue).FullName);
			}
			return false;
		}
		public bool IsDotNetDictionary()
		{
			if (this.classBehind != null)
			{
				var t = System.Type.GetType(typeof(System.Collections.IDictionary).FullName);
				var rv = t.IsAssignableFrom(this.classBehind.ToType());
				if (name.Equals("System.Collections.Generic.IDictionary`2"))
					rv = true;
				return rv;
			}
			else if (this.codeTypeBehind != null)
			{
				return CheckIs(codeTypeBehind, new Type[] { typeof(System.Collections.IDictionary) }, null);
			}
			return false;
		}

		internal EnvDTE.CodeFunction getMethod(string name, CMWClass[] arguments)
		{
			return null;
		}

		/// <summary>
		/// A code-model type is reported as not static, not final, not transient, with its access.
		/// It counts as public when the parser cannot give the access.
		/// </summary>
		public int getModifiers()
		{
			if (classBehind != null)
			{
				return classBehind.getModifiers();
			}

			var access = EnvDTE.vsCMAccess.vsCMAccessPublic;
			try { access = codeTypeBehind.Access; }
			catch (System.NotImplementedException)
			{
				// IGNORE - default is access is used
			}
			return getModifier(false, false, false, access);
		}

		public CMWField[] getFields()
		{
			if (this.codeTypeBehind is CodeInterface)
			{
				var rv = new CMWField[0];
				return rv;
			}
			if (classBehind != null)
			{
				var fields = classBehind.getFields();
				var result = new CMWField[fields.Length];
				for (int i = 0; i < fields.Length; i++)
				{
					var nf = new CMWField(fields[i].getName(), fields[i], fields[i].getModifiers());
					result[i] = nf;
				}

				return result;
			}

			var fields2 = getDeclaredFields();
			var result2 = new System.Collections.ArrayList();
			for (int i = 0; i < fields2.Length; i++)
			{
				if (fields2[i].isPublic())
				{
					result2.Add(fields2[i]);
				}
			}
			return (CMWField[])result2.ToArray(typeof(CMWField));
		}

		/// <summary>
		/// For a compiled class, every argument must have a compiled class as well. For a
		/// code-model class, only public constructors whose parameter types match in order are
		/// accepted. Any failure, including null args, ends as MethodAccessException.
		/// </summary>
		public CMWConstructor getConstructor(CMWClass[] args)
		{
			if (classBehind != null)
			{
				var types = Type.EmptyTypes;
				if (args != null && args.Length > 0)
				{
					types = new Type[args.Length];
					for (int i = 0; i < args.Length; i++)
					{
						types[i] = args[i].classBehind.ToType();
					}
				}
				return new CMWConstructor(this.classBehind.ToType().GetConstructor(types));
			}


			try
			{
				foreach (CodeElement e in codeTypeBehind.Members)
				{
					if (e.Kind == vsCMElement.vsCMElementFunction)
					{
						CodeFunction f = (CodeFunction)e;
						if (f.FunctionKind == vsCMFunction.vsCMFunctionConstructor && f.Access == vsCMAccess.vsCMAccessPublic)
						{
							CodeElements ps = f.Parameters;
							IEnumerator en = ps.GetEnumerator();
							int i = 0;
							if (ps.Count == args.Length)
							{
								while (en.MoveNext())
								{
									CodeParameter p = (CodeParameter)en.Current;
									CodeTypeRef pt = p.Type;
									CMWClass ptc = loadClass(pt.AsFullName, getCodeModels());
									if (!args[i].Equals(ptc))
									{
										break;
									}
									i++;
								}
								// if any of the types do not match, proceed
								if (args.Length == i)
									return new CMWConstructor(f);
							}
						}
					}
				}
			}
			catch (Exception)
			{
				throw new System.MethodAccessException();
			}
			throw new System.MethodAccessException();
		}

		public CMWConstructor getDeclaredConstructor(CMWClass[] args)
		{
			if (classBehind != null)
			{
				var types = Type.EmptyTypes;
				if (args != null && args.Length > 0)
				{
					types = new Type[args.Length];
					for (int i = 0; i < args.Length; i++)
					{
						types[i] = args[i].classBehind.ToType();
					}
				}
				return new CMWConstructor(this.classBehind.ToType().GetConstructor(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, types, null));
			}

			throw new System.MethodAccessException();
		}

		/// <summary>
		/// Code-model methods are matched by name ignoring case. An overload with that name whose
		/// parameter types differ is skipped and the next overload is checked.
		/// </summary>
		public CMWMethod getDeclaredMethod(string nameParam, CMWClass[] args)
		{
			if (classBehind != null)
			{
				Telerik.OpenAccess.Reflect.Class[] argc = null;

				if (args != null)
				{
					argc = new Telerik.OpenAccess.Reflect.Class[args.Length];
					for (int i = 0; i < args.Length; i++)
					{
						argc[i] = args[i].classBehind;
					}
				}
				Telerik.OpenAccess.Reflect.Method meth = this.classBehind.getDeclaredMethod(nameParam, argc);
				if (meth != null)
					return new CMWMethod(meth);
			}

			if (codeTypeBehind == null)
				throw new System.MethodAccessException();
			try
			{
				foreach (CodeElement e in codeTypeBehind.Members)
				{
					if (e.Kind == vsCMElement.vsCMElementFunction)
					{
						CodeFunction f = (CodeFunction)e;
						if (string.Equals(f.Name, nameParam, StringComparison.InvariantCultureIgnoreCase))
						{
							IEnumerator en = f.Parameters.GetEnumerator();
							int i = 0;

							if (args == null)
								throw new ArgumentNullException("args");

							while (en.MoveNext())
							{
								CodeParameter p = (CodeParameter)en.Current;
								CodeTypeRef pt = p.Type;
								CMWClass ptc = loadClass(pt.AsFullName, getCodeModels());
								if (i >= args.Length || !args[i].Equals(ptc))
								{
									i = -1;
									break;
								}
								i++;
							}
							// if any of the types do not match, proceed
							if (args.Length == i)
								return new CMWMethod(f);
						}
					}
				}
			}
			catch (Exception exc)
			{
				throw new System.MethodAccessException(exc.Message, exc);
			}
			throw new System.MethodAccessException();
		}

		public CMWMethod[] getDeclaredMethods()
		{
			if (classBehind != null)
			{
				var decMeths = classBehind.getDeclaredMethods();
				var result = new CMWMethod[decMeths.Length];
				for (int i = 0; i < decMeths.Length; i++)
					result[i] = new CMWMethod(decMeths[i]);
				return result;
			}
			else
				return new CMWMethod[0];
		}

		#region A|| the new APIs

		public CMWField getSingleIdField()
		{
			try
			{
				string s = getPersistentAttribute();
				string i = Utils.extractSingleIdField(s);
				if (i != null)
				{
					return getDeclaredField(i, true);
				}
			}
			catch (System.FieldAccessException)
			{
				// IGNORE Error discovery
			}
			return null;
		}

		public string getVersionFieldName()
		{
			string s = getPersistentAttribute();
			if (s != null)
			{
				return Utils.extractVersionField(s);
			}
			return null;
		}

		/// <summary>
		/// This lists own and inherited fields whose type can serve as a single-field identity.
		/// </summary>
		public System.Collections.IList getAllSingleIdFields()
		{
			var fields = getDeclaredFields(true);
			var rv = new ArrayList(fields.Length);
			for (int f = 0; f < fields.Length; f++)
			{
				var fld = fields[f];
				if (RT.OID.SingleFieldIdentity.IsSupportedType(fld.getType().getName()))
				{
					rv.Add(fld.getName());
				}
			}
			return rv;
		}

		#endregion

		public bool nameEquals(CMWClass obj)
		{
			if (obj == null)
			{
				return false;
			}
			else
			{
				return name.Equals(obj.getName());
			}
		}

		/// <summary>
		/// Cached only when found. For arrays, the component class is also loaded. An unknown name
		/// throws with the class name as the message.
		/// </summary>
		public static CMWClass loadClassUsingRTClassHelper(string className)
		{
			lock (cache)
			{
				var clazz = RT.ClassHelper.forName(className);
				if (clazz != null)
				{
					var result = _Cachify(clazz);
					if (clazz.isArray())
					{
						result.componentType = new CMWClass[1];
						result.componentType[0] = loadClass(clazz.getComponentType().getName(), getCodeModels());
					}
					return result;
				}

				throw new Exception(className);
			}
		}

		public bool IsStruct()
		{
			if (codeTypeBehind != null)
			{
				return codeTypeBehind.Kind == vsCMElement.vsCMElementStruct;
			}
			else if (classBehind != null)
			{
				return classBehind.IsStruct();
			}

			throw new NotSupportedException("IsStruct");
		}

		public Array newArrayInstance(int length)
		{
			if (codeTypeBehind != null)
				throw new NotSupportedException();

			return Array.CreateInstance(classBehind.ToType(), length);
		}

		/// <summary>
		/// Compiled generic names contain a backtick and an arity. Source spellings contain '&lt;'.
		/// Nullable and helper-loaded generics are flagged explicitly.
		/// </summary>
		public bool IsGenericType()
		{
			// the name contains `<number> if it compiled type,
			// otherwise it has < > signs
			return __isGeneric || name.IndexOf('`') >= 0 || name.IndexOf('<') >= 0;
		}
		#region Non-essential methods

		public override string ToString()
		{
			return "class " + this.name;
		}

		/// <summary>
		/// Two wrappers are equal only when they share the same code element or the same compiled
		/// class, by reference. Wrappers with nothing behind them, such as arrays, are never equal,
		/// not even to themselves.
		/// </summary>
		public override bool Equals(object x)
		{
			CMWClass other = x as CMWClass;
			if (other == null)
				return false;
			if (codeTypeBehind != null && other.codeTypeBehind != null)
				return object.ReferenceEquals(codeTypeBehind, other.codeTypeBehind);
			return classBehind != null && other.classBehind != null && object.ReferenceEquals(classBehind, other.classBehind);
		}
		public override int GetHashCode()
		{
			if (this.codeTypeBehind != null)
				return this.codeTypeBehind.GetHashCode();
			if (this.classBehind != null)
				return this.classBehind.GetHashCode();
			return base.GetHashCode();
		}
		#endregion

		/// <summary>
		/// This renames the short name and the last namespace segment in source. A non-class code
		/// type makes the cast throw. Afterwards the cache is cleared and the stored code models
		/// are set to null.
		/// </summary>
		public void renameClass(string newClassName)
		{
			var codeType = (EnvDTE.CodeClass)this.codeTypeBehind;
			string newClassShortName = newClassName;
			string newNamespace = "";

			int n = newClassName.LastIndexOf('.');
			if (n != -1)
			{
				newClassShortName = newClassName.Substring(n + 1).Trim();
				newNamespace = newClassName.Substring(0, n).Trim();
			}

			if (codeType != null)
			{
				if (!newClassShortName.Equals(codeType.Name))
				{
					codeTypeBehind.Name = newClassShortName;
				}

				if (newNamespace.Length > 0 && codeType.Namespace != null && !newNamespace.Equals(codeType.Namespace.Name))
				{
					codeType.Namespace.Name = newNamespace;
				}
			}
			clearCache(null);
		}

		#region Optimisation Specific Methods

		/// <summary>
		/// A key for the (class, field) pair. The hash is computed once from both strings. Both
		/// parts must be non-null, or the constructor throws.
		/// </summary>
		private sealed class CompositeCacheKey
		{
			private readonly int hc;
			readonly string first, second;
			internal CompositeCacheKey(string f, string s)
			{
				this.first = f;
				this.second = s;
				this.hc = first.GetHashCode() ^ second.GetHashCode();
			}

			public override int GetHashCode()
			{
				return hc;
			}

			public override bool Equals(object o)
			{
				if (o is CompositeCacheKey)
				{
					var other = (CompositeCacheKey)o;
					if (this.hc == other.hc &&
						(this.first == other.first || this.first.Equals(other.first)) &&
						(this.second == other.second || this.second.Equals(other.second)))
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// This method gets the actual CodeType which may be located in the InfoLocation the name was queried from. BC42952
		/// </summary>
		/// <param name="externalCodeType">CodeType which might be located in External location while the actual CodeType is in the project</param>
		/// <returns>editable in-project CodeType if one is available, returns CodeType in external info location otherwise</returns>
		public CodeType getActualCodeType(CodeType externalCodeType)
		{
			if (externalCodeType.InfoLocation != EnvDTE.vsCMInfoLocation.vsCMInfoLocationExternal)
			{
				return externalCodeType;
			}

			var rv = externalCodeType;
			for (int i = 0; i < cachedCodeModels.Length; i++)
			{
				var ct = cachedCodeModels[i].CodeTypeFromFullName(externalCodeType.FullName);
				if (ct != null && ct.InfoLocation == vsCMInfoLocation.vsCMInfoLocationProject)
				{
					rv = ct;
					break;
				}
			}
			return rv;
		}
		#endregion
		#region Language Specific Methods

		public string Language
		{
			get
			{
				if (codeTypeBehind == null)
					throw new InvalidOperationException("Property called on built-in CLR type");
				else
					return codeTypeBehind.Language;
			}
		}

		/// <summary>
		/// This opens the file and inserts the text two lines below the start of the type, so it
		/// lands inside the type body under the opening brace. The whole document is then
		/// reformatted.
		/// </summary>
		public void InsertText(ProjectItem projectItem, string text)
		{
			if (codeTypeBehind == null)
				throw new InvalidOperationException("InsertText method cannot be called for a built-in type.");

			try
			{
				projectItem.Open(EnvDTE.Constants.vsViewKindPrimary);
				TextDocument myDoc = (TextDocument)projectItem.Document.Object("TextDocument");
				TextPoint startPoint = codeTypeBehind.StartPoint;
				TextPoint endPoint = codeTypeBehind.EndPoint;
				EditPoint classStart = startPoint.CreateEditPoint();
				EditPoint endPointEdit = endPoint.CreateEditPoint();
				myDoc.Selection.MoveToPoint(classStart, false);
				int line = 0;
				line = myDoc.Selection.ActivePoint.Line + 2;
				myDoc.Selection.GotoLine(line, false);
				myDoc.Selection.Insert(text, (int)vsInsertFlags.vsInsertFlagsInsertAtEnd);
				myDoc.Selection.StartOfDocument(false);
				myDoc.Selection.EndOfDocument(false);
				myDoc.Selection.SmartFormat();
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// This removes only the first method with the given name. paramTypes is ignored. It
		/// returns false only when the code model rejects the removal.
		/// </summary>
		public bool RemoveMethod(string name, Type[] paramTypes)
		{
			bool returnValue = true;
			if (codeTypeBehind == null)
				throw new InvalidOperationException("Method called on built-in CLR type");

			try
			{
				foreach (CodeElement element in codeTypeBehind.Members)
				{
					if ((element.Kind == vsCMElement.vsCMElementFunction) && (element.Name.Equals(name)))
					{
						codeTypeBehind.RemoveMember(element);
						break;
					}
				}
			}
			catch (System.ArgumentException)
			{
				returnValue = false;
			}
			return returnValue;
		}

		/// <summary>
		/// Get the namespace for this cmwclass.
		/// </summary>
		/// <returns>the namespace for the given cmwclass.</returns>
		public string GetNamespace()
		{
			var ct = this.codeTypeBehind;
			if (ct != null && ct.Language == EnvDTE.CodeModelLanguageConstants.vsCMLanguageCSharp)
			{
				return ct.Namespace == null ? null : ct.Namespace.FullName;
			}
			else
			{
				// Java Namespace is the package.
				return MdUtils.getPackage(this.getName());
			}
		}

		#endregion

	}
}
