@echo off
unzip -o -P %1 %3 -d %2
