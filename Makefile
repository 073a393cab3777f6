# Builds stubs/ and the .NET projects, runs the tests, and starts DalraVan or one example by name.
#   make            build everything (stubs/ included)
#   make test       build, then run the tests under mono
#   make run        start DalraVan (Class1)
#   make run E=D01AHE   start the example class D01AHE
XUNIT = $(HOME)/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
E ?= Class1

all:
	$(MAKE) -C stubs
	dotnet build tests/TalteRia.Tests/TalteRia.Tests.csproj

test: all
	mono $(XUNIT) tests/TalteRia.Tests/bin/Debug/net48/TalteRia.Tests.dll -parallel none -noshadow $(XUNITARGS)

run:
	$(MAKE) -C stubs
	dotnet build DalraVan/DalraVan.csproj -nologo -v q -p:Example=$(E)
	cd DalraVan && mono bin/$(E)/net48/DalraVan.exe

clean:
	$(MAKE) -C stubs clean
	rm -rf */bin */obj tests/*/bin tests/*/obj

.PHONY: all test run clean
