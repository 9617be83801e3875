#!/usr/bin/env bash
# Runs every test (under xvfb-run). The classes that start the client (SelnoRex.exe) or its controls inside the test
# process each get a test process, an X display and a home folder of their own: under Mono a second client's WinForms
# does not start in a process where one has ended, and what one class's clients leave behind upsets the next class's.
# LordaRaTests, too: its file server's transfers need pool threads, which earlier classes' servers keep busy (a closed
# connection holds one for 25 s).
cd "$(dirname "$0")/.."
# the WebBrowser's engine: the stand-in stubs/mono-webkit (mono-webkit.dll beside the client and the tests)
export MONO_BROWSER_ENGINE=webkit
own="LordaRaTests SelnoRexClientTests SelnoRexChatTests SelnoRexFilesTests SelnoRexMediaTests ClientPluginHostTests SelnoRexFileSendTests"
rest=""
for c in $own; do rest="$rest&FullyQualifiedName!~SelnoRex.Tests.$c."; done
rc=0
dotnet test SelnoRex.sln --no-build --filter "${rest:1}" || rc=1
for c in $own; do
  DOTNET_CLI_HOME="$HOME" HOME="$(mktemp -d)" xvfb-run -a dotnet test tests/SelnoRex.Tests.csproj --no-build --filter "FullyQualifiedName~SelnoRex.Tests.$c." || rc=1
done
exit $rc
