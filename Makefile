export LD_LIBRARY_PATH := $(CURDIR)/stubs

stubs/libwinspool.drv.so: stubs/winspool.c
	gcc -shared -fPIC -o $@ $<
	ln -sf libwinspool.drv.so stubs/libwinspool.Drv.so

test: stubs/libwinspool.drv.so
	dotnet test tests

example: stubs/libwinspool.drv.so
	dotnet run example/Print.cs -- "$(PRINTER)" $(TEXT)
