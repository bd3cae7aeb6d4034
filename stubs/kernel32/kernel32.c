// Stands in for Windows' kernel32 CreateFile under Mono. It opens the file through Mono's own
// System.IO.MonoIO.Open, since Mono's FileStream takes no handle that Mono did not open itself.
#include <errno.h>
#include <stdint.h>

extern void *mono_get_corlib(void);
extern void *mono_class_from_name(void *image, const char *name_space, const char *name);
extern void *mono_method_desc_new(const char *name, int include_namespace);
extern void *mono_method_desc_search_in_class(void *description, void *klass);
extern void *mono_domain_get(void);
extern void *mono_string_new(void *domain, const char *text);
extern void *mono_runtime_invoke(void *method, void *target, void **arguments, void **exception);
extern void *mono_object_unbox(void *boxed);

// access, share and creation are FileAccess, FileShare and FileMode values, and flags go on as
// FileOptions. Returns -1 with errno set to the MonoIOError when the file can't be opened.
intptr_t CreateFile(const char *fileName, int32_t access, int32_t share, void *securityAttributes,
	int32_t creation, int32_t flags, void *templateFile)
{
	static void *open;
	if (!open)
		open = mono_method_desc_search_in_class(
			mono_method_desc_new(":Open(string,FileMode,FileAccess,FileShare,FileOptions,MonoIOError&)", 0),
			mono_class_from_name(mono_get_corlib(), "System.IO", "MonoIO"));
	int32_t error = 0;
	void *arguments[] = { mono_string_new(mono_domain_get(), fileName), &creation, &access, &share, &flags, &error };
	intptr_t handle = *(intptr_t *)mono_object_unbox(mono_runtime_invoke(open, 0, arguments, 0));
	if (handle == -1)
		errno = error;
	return handle;
}
