# make test: builds the library, the COM stand-in in stubs/ and the example, and runs the tests under Mono.
# make example [SKIN=file]: starts the example with that skin file.
TESTS = tests/bin/Debug/net48/Interop.SKINPPDOTNETLib.Tests.dll
EXAMPLE = example/bin/Debug/net48/Interop.SKINPPDOTNETLib.Example.exe
XUNIT = $(or $(NUGET_PACKAGES),$(HOME)/.nuget/packages)/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
SKIN = stubs/blank.ssk
RUN = LD_LIBRARY_PATH=$(CURDIR)/stubs$${LD_LIBRARY_PATH:+:$$LD_LIBRARY_PATH} mono

.PHONY: test build example clean

test: build
	$(RUN) $(XUNIT) $(TESTS)

build: stubs/libole32.so
	dotnet build tests
	dotnet build example

example: build
	$(RUN) $(EXAMPLE) $(SKIN)

stubs/libole32.so: stubs/ole32.c
	gcc -shared -fPIC -Wall -o $@ $<

clean:
	rm -rf src/bin src/obj tests/bin tests/obj example/bin example/obj stubs/libole32.so
